using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// SearchItem
    /// </summary>
    public partial class SearchItem
    {
    }
}
