// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 账号PLUS会员信息请求
    /// </summary>
    public partial class ReqWinAccountPLUSInfo : WcfBaseEntity
    {
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// OnlineMark
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// EnCode
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// Device
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// Time
        /// </summary>
        public int Time { get; set; }
        /// <summary>
        /// VerId
        /// </summary>
        public string VerId { get; set; }
        /// <summary>
        /// Sign
        /// </summary>
        public string Sign { get; set; }
    }
}
