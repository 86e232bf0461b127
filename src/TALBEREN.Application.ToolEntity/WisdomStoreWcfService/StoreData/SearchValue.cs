using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// SearchValue
    /// </summary>
    public partial class SearchValue
    {
    }
}
