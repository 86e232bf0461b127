// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 库存扩展（主副石信息）
    /// </summary>
    public partial class StockExpandModel
    {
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
        /// MSColor
        /// </summary>
        public string MSColor { get; set; }
        /// <summary>
        /// MSClea
        /// </summary>
        public string MSClea { get; set; }
        /// <summary>
        /// FSWeight
        /// </summary>
        public double? FSWeight { get; set; }
        /// <summary>
        /// FSNums
        /// </summary>
        public int? FSNums { get; set; }
        /// <summary>
        /// StockSize
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// CertificateNo
        /// </summary>
        public string CertificateNo { get; set; }
        /// <summary>
        /// SalePrice
        /// </summary>
        public double? SalePrice { get; set; }
    }
}
