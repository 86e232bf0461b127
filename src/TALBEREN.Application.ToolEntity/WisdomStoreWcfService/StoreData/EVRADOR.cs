using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// EVRADOR
    /// </summary>
    public class EVRADOR
    {
    }
}
