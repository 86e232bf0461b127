using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// APP 皮肤明细
    /// </summary>
    [Table("TJ_WeChat_CommonAPPSkinDetail")]
    public partial class CommonAPPSkinDetailEntity
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        [Key]
        public string APPSkinDetailId { get; set; }

        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }

        /// <summary>
        /// 场景
        /// </summary>
        public string ScenesId { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
