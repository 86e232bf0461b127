using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqMqMsgModel
    /// </summary>
    public partial class ReqMqMsgModel
    {
    }
}
