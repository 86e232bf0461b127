using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqConsumerModel
    /// </summary>
    public partial class ReqConsumerModel
    {
    }
}
