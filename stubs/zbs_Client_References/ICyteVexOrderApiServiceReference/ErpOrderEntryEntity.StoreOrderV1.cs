// Stand-in for the ERP's own records (zbs_Client_References.ICyteVexOrderApiServiceReference): the order-entry columns the order list and detail read (price mechanism, item category, cost).
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    public partial class ErpOrderEntryEntity
    {
        /// <summary>
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryItemId { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? CostPrice { get; set; }
    }
}
