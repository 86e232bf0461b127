using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResUniAPPVersionModel
    /// </summary>
    public partial class ResUniAPPVersionModel
    {
    }
}
