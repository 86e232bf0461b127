using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 首页产品类别
    /// </summary>
    [Table("TJ_WisdomStore_CommonCategory")]
    public class CommonCategoryEntity
    {
        #region 实体成员
        /// <summary>
        /// 类别ID
        /// </summary>
        [Key]
        public string CategoryId { get; set; }
        /// <summary>
        /// 类别名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        #endregion
    }
}
