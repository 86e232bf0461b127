using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ModuleModelData
    /// </summary>
    public partial class ModuleModelData
    {
    }
}
