// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// APP消息推送请求
    /// </summary>
    public partial class ReqPushAppMsg : WcfBaseEntity
    {
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// Device
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// OnlineMark
        /// </summary>
        public string OnlineMark { get; set; }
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
        /// <summary>
        /// Msg
        /// </summary>
        public string Msg { get; set; }
    }
}
