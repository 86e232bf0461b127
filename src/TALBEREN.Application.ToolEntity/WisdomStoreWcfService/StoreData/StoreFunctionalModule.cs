using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// StoreFunctionalModule
    /// </summary>
    public partial class StoreFunctionalModule
    {
    }
}
