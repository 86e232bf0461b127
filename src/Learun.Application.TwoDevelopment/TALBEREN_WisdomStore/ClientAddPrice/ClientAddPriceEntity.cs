using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户成色加价（旧版）
    /// </summary>
    [Table("TJ_WisdomStore_ClientAddPrice")]
    public partial class ClientAddPriceEntity
    {
        #region 实体成员
        /// <summary>
        /// 加价ID
        /// </summary>
        [Key]
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 来源（3 V7.5）
        /// </summary>
        public int? FromMark { get; set; }
        /// <summary>
        /// 加价方式（1工费 2克重区间 3按件）
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// 工费方式（1倍加工费 2其他）
        /// </summary>
        public int? WorkFeeCategory { get; set; }
        /// <summary>
        /// 金价方式
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// 金价单位A
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// 金价单位B
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
        /// <summary>
        /// 克重分组
        /// </summary>
        public decimal? GroupGoldWeight { get; set; }
        /// <summary>
        /// 工费
        /// </summary>
        public decimal? AddWorkFeeValue { get; set; }
        /// <summary>
        /// 件工费倍率
        /// </summary>
        public decimal? AccessoryAddPrice { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
