// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ReqWinGetHelpNewsList
    /// </summary>
    public partial class ReqWinGetHelpNewsList : WcfBaseEntity
    {
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
