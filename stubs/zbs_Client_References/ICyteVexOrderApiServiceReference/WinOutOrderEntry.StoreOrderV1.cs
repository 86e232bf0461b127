// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    public partial class WinOutOrderEntry
    {
        /// <summary>
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryItemId { get; set; }
    }
}
