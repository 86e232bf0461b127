using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// GoldWeightItem
    /// </summary>
    public class GoldWeightItem
    {
    }
}
