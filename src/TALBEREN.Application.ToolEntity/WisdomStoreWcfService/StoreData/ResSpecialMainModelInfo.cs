using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialMainModelInfo
    /// </summary>
    public partial class ResSpecialMainModelInfo
    {
    }
}
