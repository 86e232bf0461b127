using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResIndexGeneralCategoryData
    /// </summary>
    public partial class ResIndexGeneralCategoryData
    {
    }
}
