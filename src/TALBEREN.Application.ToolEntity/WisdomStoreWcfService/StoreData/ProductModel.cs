using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ProductModel
    /// </summary>
    public class ProductModel
    {
        /// <summary>
        /// AccessoryFeePrice
        /// </summary>
        public double AccessoryFeePrice { get; set; }
        /// <summary>
        /// CostPrice
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// MinGoldWeight
        /// </summary>
        public double MinGoldWeight { get; set; }
        /// <summary>
        /// OtherFeePrice
        /// </summary>
        public double OtherFeePrice { get; set; }
        /// <summary>
        /// SaleFeePrice
        /// </summary>
        public double SaleFeePrice { get; set; }
        /// <summary>
        /// SaleFeePriceUnit
        /// </summary>
        public int SaleFeePriceUnit { get; set; }
        /// <summary>
        /// SaleOtherFeePriceUnit
        /// </summary>
        public int SaleOtherFeePriceUnit { get; set; }
        /// <summary>
        /// SellPriceType
        /// </summary>
        public int SellPriceType { get; set; }
    }
}
