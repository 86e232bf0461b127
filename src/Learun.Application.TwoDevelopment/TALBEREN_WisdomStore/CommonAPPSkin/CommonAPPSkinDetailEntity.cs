using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 皮肤明细
    /// </summary>
    [Table("TJ_WisdomStore_CommonAPPSkinDetail")]
    public partial class CommonAPPSkinDetailEntity
    {
        #region 实体成员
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
        /// 值A
        /// </summary>
        public string ValueA { get; set; }
        /// <summary>
        /// 值B
        /// </summary>
        public string ValueB { get; set; }
        /// <summary>
        /// 值C
        /// </summary>
        public string ValueC { get; set; }
        /// <summary>
        /// 值D
        /// </summary>
        public string ValueD { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        #endregion
    }
}
