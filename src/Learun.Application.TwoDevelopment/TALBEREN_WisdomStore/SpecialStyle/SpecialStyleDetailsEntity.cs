using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式明细
    /// </summary>
    [Table("TJ_WisdomStore_SpecialStyleDetails")]
    public class SpecialStyleDetailsEntity
    {
        #region 实体成员
        /// <summary>
        /// 明细ID
        /// </summary>
        [Key]
        public string StyleDetailsId { get; set; }
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }
        /// <summary>
        /// 数据类别
        /// </summary>
        public int? DataCategory { get; set; }
        /// <summary>
        /// 前景图
        /// </summary>
        public string ForegroundImage { get; set; }
        /// <summary>
        /// 背景图
        /// </summary>
        public string BackgroundImage { get; set; }
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackgroundColor { get; set; }
        #endregion
    }
}
