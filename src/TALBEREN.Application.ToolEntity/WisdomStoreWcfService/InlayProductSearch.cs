using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// InlayProductSearch
    /// </summary>
    public partial class InlayProductSearch
    {
    }
}
