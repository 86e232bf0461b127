using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 应用皮肤
    /// </summary>
    [Table("TJ_WisdomStore_CommonAPPSkin")]
    public partial class CommonAPPSkinEntity
    {
        #region 实体成员
        /// <summary>
        /// 皮肤ID
        /// </summary>
        [Key]
        public string APPSkinId { get; set; }
        /// <summary>
        /// 皮肤名称
        /// </summary>
        public string SkinName { get; set; }
        /// <summary>
        /// 系统默认（1是）
        /// </summary>
        public int? IsDefault { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
