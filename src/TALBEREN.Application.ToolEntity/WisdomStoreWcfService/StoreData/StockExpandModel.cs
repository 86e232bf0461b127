using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// StockExpandModel
    /// </summary>
    public class StockExpandModel
    {
        /// <summary>
        /// CertificateNo
        /// </summary>
        public string CertificateNo { get; set; }
        /// <summary>
        /// FSNums
        /// </summary>
        public int FSNums { get; set; }
        /// <summary>
        /// FSWeight
        /// </summary>
        public double FSWeight { get; set; }
        /// <summary>
        /// MSClea
        /// </summary>
        public string MSClea { get; set; }
        /// <summary>
        /// MSColor
        /// </summary>
        public string MSColor { get; set; }
        /// <summary>
        /// MSNums
        /// </summary>
        public int MSNums { get; set; }
        /// <summary>
        /// MSWeight
        /// </summary>
        public double MSWeight { get; set; }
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
