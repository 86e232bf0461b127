using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 成色
    /// </summary>
    [Table("TJ_WisdomStore_CommonPriceAdd")]
    public class CommonPriceAddEntity
    {
        #region 实体成员
        /// <summary>
        /// 成色ID
        /// </summary>
        [Key]
        public string PriceAddId { get; set; }
        /// <summary>
        /// 成色名称
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        #endregion
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// DefaultCateogry
        /// </summary>
        public int? DefaultCateogry { get; set; }
        /// <summary>
        /// DefaultModel
        /// </summary>
        public int? DefaultModel { get; set; }
        /// <summary>
        /// GoldPriceCategory
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// GoldPriceUnitA
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
    }
}
