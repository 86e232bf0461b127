using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResWinCartList
    /// </summary>
    public class ResWinCartList
    {
        /// <summary>
        /// GoodsId
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// CostPrice
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double GoldWeight { get; set; }
        /// <summary>
        /// SaleFeePrice
        /// </summary>
        public double SaleFeePrice { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
    }
}
