using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqUpdateReadStatus
    /// </summary>
    public class ReqUpdateReadStatus
    {
    }
}
