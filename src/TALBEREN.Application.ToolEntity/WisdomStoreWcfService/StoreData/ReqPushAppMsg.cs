using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ERP APP 消息推送请求
    /// </summary>
    public class ReqPushAppMsg : WcfBaseEntity
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Msg { get; set; }
    }
}
