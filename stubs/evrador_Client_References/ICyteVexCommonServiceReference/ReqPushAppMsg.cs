// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 推送消息请求
    /// </summary>
    public partial class ReqPushAppMsg : WcfBaseEntity
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 关联单号
        /// </summary>
        public string OrderId { get; set; }
    }
}
