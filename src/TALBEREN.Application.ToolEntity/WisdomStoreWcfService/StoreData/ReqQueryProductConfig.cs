using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqQueryProductConfig
    /// </summary>
    public partial class ReqQueryProductConfig
    {
    }
}
