// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ResWinCartList
    /// </summary>
    public partial class ResWinCartList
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
        public double? GoldWeight { get; set; }
        /// <summary>
        /// 工费
        /// </summary>
        public double SaleFeePrice { get; set; }
        /// <summary>
        /// 附加工费
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
    }
}
