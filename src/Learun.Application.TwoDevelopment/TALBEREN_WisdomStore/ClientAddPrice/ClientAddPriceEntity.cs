using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户加价
    /// </summary>
    [Table("TJ_WisdomStore_ClientAddPrice")]
    public partial class ClientAddPriceEntity
    {
        /// <summary>
        /// 加价ID
        /// </summary>
        [Key]
        public string ClientAddPriceId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 附加费ID
        /// </summary>
        public string PriceAddId { get; set; }

        /// <summary>
        /// 加价类别
        /// </summary>
        public int? AddPriceCategory { get; set; }

        /// <summary>
        /// 加价方式
        /// </summary>
        public int? AddPriceModel { get; set; }

        /// <summary>
        /// 金价方式（1 基础金价加价，2 固定金价）
        /// </summary>
        public int? GoldPriceCategory { get; set; }

        /// <summary>
        /// 基础金价
        /// </summary>
        public double? BaseGoldPrice { get; set; }

        /// <summary>
        /// 金价加价（每克）
        /// </summary>
        public double? GoldPriceUnitA { get; set; }

        /// <summary>
        /// 固定金价（每克）
        /// </summary>
        public double? GoldPriceUnitB { get; set; }

        /// <summary>
        /// 配件加价倍率
        /// </summary>
        public double? AccessoryAddPrice { get; set; }

        /// <summary>
        /// 组合金重分界
        /// </summary>
        public double? GroupGoldWeight { get; set; }
    }
}
