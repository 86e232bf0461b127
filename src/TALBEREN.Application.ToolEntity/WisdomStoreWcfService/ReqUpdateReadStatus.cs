using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqUpdateReadStatus
    /// </summary>
    public partial class ReqUpdateReadStatus
    {
    }
}
