// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 账户信息请求
    /// </summary>
    public partial class ReqWinAccountPLUSInfo : WcfBaseEntity
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        public string EnCode { get; set; }
    }
}
