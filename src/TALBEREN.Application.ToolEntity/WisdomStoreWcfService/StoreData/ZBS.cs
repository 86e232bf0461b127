using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ZBS
    /// </summary>
    public class ZBS
    {
    }
}
