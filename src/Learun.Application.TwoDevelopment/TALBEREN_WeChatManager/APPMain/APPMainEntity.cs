using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 小程序/公众号主体
    /// </summary>
    [Table("TJ_WeChat_APPMain")]
    public partial class APPMainEntity
    {
        /// <summary>
        /// 主体ID
        /// </summary>
        [Key]
        public string APPMainId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 微信 AppId
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// 微信 AppSecret
        /// </summary>
        public string AppSecret { get; set; }

        /// <summary>
        /// 来源（1 会员小程序）
        /// </summary>
        public int? Source { get; set; }

        /// <summary>
        /// 微信来源
        /// </summary>
        public int? WeChatSource { get; set; }

        /// <summary>
        /// 启用
        /// </summary>
        public int? Enable { get; set; }
    }
}
