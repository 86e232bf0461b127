using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店零售金加价
    /// </summary>
    [Table("TJ_WisdomStore_ClientSaleRate")]
    public partial class ClientSaleRateEntity
    {
        /// <summary>
        /// 加价ID
        /// </summary>
        [Key]
        public string SaleRateId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// 金价名称（加价项）
        /// </summary>
        public string GoldTypeFeeId { get; set; }

        /// <summary>
        /// 类别
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 工费加价方式（1 加工费，2 倍率）
        /// </summary>
        public int SaleRateType { get; set; }

        /// <summary>
        /// 金价加价方式
        /// </summary>
        public int UnitGoldPriceMode { get; set; }

        /// <summary>
        /// 金价
        /// </summary>
        public decimal? UnitGoldPrice { get; set; }

        /// <summary>
        /// 倍率
        /// </summary>
        public decimal? UnitRate { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public decimal? UnitFee { get; set; }

        /// <summary>
        /// 折扣B
        /// </summary>
        public decimal? RebateB { get; set; }

        /// <summary>
        /// 折扣C
        /// </summary>
        public decimal? RebateC { get; set; }

        /// <summary>
        /// 分段工费标识
        /// </summary>
        public int? UnitAddFeeListMark { get; set; }

        /// <summary>
        /// 适用方式
        /// </summary>
        public int? UseMode { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
