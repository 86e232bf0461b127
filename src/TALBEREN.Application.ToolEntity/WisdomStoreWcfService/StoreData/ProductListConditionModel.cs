using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ProductListConditionModel
    /// </summary>
    public partial class ProductListConditionModel
    {
    }
}
