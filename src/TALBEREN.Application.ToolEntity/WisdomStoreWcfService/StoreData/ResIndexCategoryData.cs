using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResIndexCategoryData
    /// </summary>
    public partial class ResIndexCategoryData
    {
    }
}
