// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ResWinInlayStock
    /// </summary>
    public partial class ResWinInlayStock
    {
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// SalePrice
        /// </summary>
        public double? SalePrice { get; set; }
        /// <summary>
        /// StockSize
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// CertificateNo
        /// </summary>
        public string CertificateNo { get; set; }
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// StockGoldWeight
        /// </summary>
        public double? StockGoldWeight { get; set; }
        /// <summary>
        /// StockTotalWeight
        /// </summary>
        public double? StockTotalWeight { get; set; }
        /// <summary>
        /// MSWeight
        /// </summary>
        public double? MSWeight { get; set; }
        /// <summary>
        /// MSNums
        /// </summary>
        public int? MSNums { get; set; }
        /// <summary>
        /// Color
        /// </summary>
        public string Color { get; set; }
        /// <summary>
        /// Clarity
        /// </summary>
        public string Clarity { get; set; }
        /// <summary>
        /// FSWeight
        /// </summary>
        public double? FSWeight { get; set; }
        /// <summary>
        /// FSNums
        /// </summary>
        public int? FSNums { get; set; }
    }
}
