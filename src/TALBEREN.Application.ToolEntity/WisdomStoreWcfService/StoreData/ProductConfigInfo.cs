using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ProductConfigInfo
    /// </summary>
    public partial class ProductConfigInfo
    {
    }
}
