using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问查询、切换
    /// </summary>
    public class ReqClerkConsumerLinkModel
    {
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 顾问编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 原顾问ID
        /// </summary>
        public string OriginalId { get; set; }

        /// <summary>
        /// 搜索
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
    }
}
