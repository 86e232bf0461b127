using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqMessageModel
    /// </summary>
    public partial class ReqMessageModel
    {
    }
}
