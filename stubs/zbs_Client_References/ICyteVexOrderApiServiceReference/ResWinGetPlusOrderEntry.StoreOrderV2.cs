// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    public partial class ResWinGetPlusOrderEntry
    {
        /// <summary>
        /// ExpressState
        /// </summary>
        public int? ExpressState { get; set; }
    }
}
