using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResWinProductStockList
    /// </summary>
    public class ResWinProductStockList
    {
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// CostPrice
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// ExpandModel
        /// </summary>
        public StockExpandModel ExpandModel { get; set; }
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double GoldWeight { get; set; }
        /// <summary>
        /// InnerNumber
        /// </summary>
        public string InnerNumber { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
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
