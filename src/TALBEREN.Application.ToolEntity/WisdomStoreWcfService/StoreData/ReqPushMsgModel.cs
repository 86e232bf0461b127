using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqPushMsgModel
    /// </summary>
    public partial class ReqPushMsgModel
    {
    }
}
