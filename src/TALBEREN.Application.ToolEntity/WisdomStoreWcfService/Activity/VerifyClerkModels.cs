/*
 * Data shapes for verification (核销) permission. A ResVerifyClerkConfigModel row links one customer
 * to one clerk and uses EnabledMark as an on/off flag. ReqVerifyClerkConfigModel carries a save
 * for one CustomerId together with the list of clerk IDs that should have permission.
 * ResVerifyClerkModel joins a clerk's name and mobile with that clerk's config row.
 */
using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 核销权限配置
    /// </summary>
    public partial class ResVerifyClerkConfigModel
    {
        public string VerifyClerkConfigId { get; set; }
        public string CustomerId { get; set; }
        public string CustomerClerkId { get; set; }
        public int? EnabledMark { get; set; }
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// 保存核销权限配置参数
    /// </summary>
    public class ReqVerifyClerkConfigModel
    {
        public string CustomerId { get; set; }
        public ResVerifyClerkConfigModel ResVerifyClerkConfigModel { get; set; }
        /// <summary>
        /// 有核销权限的顾问ID
        /// </summary>
        public List<string> CustomerClerkIds { get; set; }
    }

    /// <summary>
    /// 核销人员
    /// </summary>
    public class ResVerifyClerkModel
    {
        public string CustomerClerkId { get; set; }
        public string RealName { get; set; }
        public string Mobile { get; set; }
        public string VerifyClerkConfigId { get; set; }
        /// <summary>
        /// 是否有核销权限（1有 0无）
        /// </summary>
        public int? EnabledMark { get; set; }
        public DateTime? CreateDate { get; set; }
    }
}
