using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// FunctionalModule
    /// </summary>
    public partial class FunctionalModule
    {
    }
}
