using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 客户扩展应用
    /// </summary>
    [Table("TJ_WeChat_CustomerAPPExpand")]
    public class CustomerAPPExpandEntity
    {
        #region 实体成员
        /// <summary>
        /// 扩展应用ID
        /// </summary>
        [Key]
        public string CustomerAPPExpandId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 分类（1收银机小程序）
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// AppId
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// AppSecret
        /// </summary>
        public string AppSecret { get; set; }
        #endregion
    }
}
