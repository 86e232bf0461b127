// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ReqWinProductTopList
    /// </summary>
    public partial class ReqWinProductTopList : WcfBaseEntity
    {
        /// <summary>
        /// EnCode
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// ViewModel
        /// </summary>
        public int? ViewModel { get; set; }
    }
}
