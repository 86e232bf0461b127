using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// APP 皮肤
    /// </summary>
    [Table("TJ_WeChat_CommonAPPSkin")]
    public partial class CommonAPPSkinEntity
    {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        [Key]
        public string APPSkinId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string SkinName { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string SkinImage { get; set; }

        /// <summary>
        /// 专属门店客户ID（空为系统皮肤）
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 默认
        /// </summary>
        public int? IsDefault { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
