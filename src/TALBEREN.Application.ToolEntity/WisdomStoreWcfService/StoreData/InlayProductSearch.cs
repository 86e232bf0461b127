using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// InlayProductSearch
    /// </summary>
    public class InlayProductSearch : ProductSearch
    {
    }
}
