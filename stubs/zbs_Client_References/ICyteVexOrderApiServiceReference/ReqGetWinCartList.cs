// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 购物车查询
    /// </summary>
    public partial class ReqGetWinCartList : WinRequest
    {
        /// <summary>
        /// 购物车ID
        /// </summary>
        public string[] CartIds { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
    }
}
