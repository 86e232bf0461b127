using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 成色
    /// </summary>
    [Table("TJ_WisdomStore_CommonPriceAdd")]
    public partial class CommonPriceAddEntity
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
        /// <summary>
        /// 所属门店客户ID（空为公共）
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// 有效标志（0 停用）
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 类别（3 零售金价，4 回收金价）
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 默认加价方式
        /// </summary>
        public int? DefaultModel { get; set; }
        /// <summary>
        /// 默认加价类别
        /// </summary>
        public int? DefaultCateogry { get; set; }
        /// <summary>
        /// 金价方式（1 基础金价加价，2 固定金价）
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// 金价加价（每克）
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        #endregion
    }
}
