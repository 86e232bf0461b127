using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductTopsModel
    /// </summary>
    public partial class ResProductTopsModel
    {
    }
}
