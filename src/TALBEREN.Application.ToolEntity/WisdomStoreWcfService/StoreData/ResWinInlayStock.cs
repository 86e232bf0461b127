using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResWinInlayStock
    /// </summary>
    public class ResWinInlayStock
    {
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// CertificateNo
        /// </summary>
        public string CertificateNo { get; set; }
        /// <summary>
        /// Clarity
        /// </summary>
        public string Clarity { get; set; }
        /// <summary>
        /// Color
        /// </summary>
        public string Color { get; set; }
        /// <summary>
        /// FSNums
        /// </summary>
        public int FSNums { get; set; }
        /// <summary>
        /// FSWeight
        /// </summary>
        public double FSWeight { get; set; }
        /// <summary>
        /// MSNums
        /// </summary>
        public int MSNums { get; set; }
        /// <summary>
        /// MSWeight
        /// </summary>
        public double MSWeight { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// SalePrice
        /// </summary>
        public double SalePrice { get; set; }
        /// <summary>
        /// StockGoldWeight
        /// </summary>
        public double StockGoldWeight { get; set; }
        /// <summary>
        /// StockSize
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// StockTotalWeight
        /// </summary>
        public double StockTotalWeight { get; set; }
    }
}
