using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialMainModel
    /// </summary>
    public partial class ResSpecialMainModel
    {
    }
}
