using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActivityTaskModel
    /// </summary>
    public partial class ResActivityTaskModel
    {
    }
}
