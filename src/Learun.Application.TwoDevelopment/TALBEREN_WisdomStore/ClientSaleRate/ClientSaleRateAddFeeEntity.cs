using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店零售金分段工费
    /// </summary>
    [Table("TJ_WisdomStore_ClientSaleRateAddFee")]
    public partial class ClientSaleRateAddFeeEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string SaleRateAddFeeId { get; set; }

        /// <summary>
        /// 加价ID
        /// </summary>
        public string SaleRateId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ProcessFeeName { get; set; }

        /// <summary>
        /// 起
        /// </summary>
        public decimal? ProcessFeeStart { get; set; }

        /// <summary>
        /// 止
        /// </summary>
        public decimal? ProcessFeeEnd { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public decimal? ProcessFee { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
