using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 小程序应用
    /// </summary>
    [Table("TJ_WeChat_APPMain")]
    public partial class APPMainEntity
    {
        #region 实体成员
        /// <summary>
        /// 应用ID
        /// </summary>
        [Key]
        public string APPMainId { get; set; }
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
        /// <summary>
        /// 微信来源
        /// </summary>
        public int? WeChatSource { get; set; }
        /// <summary>
        /// 来源（1顾客自身小程序）
        /// </summary>
        public int? Source { get; set; }
        /// <summary>
        /// 启用标志
        /// </summary>
        public int? Enable { get; set; }
        #endregion
    }
}
