using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResClientAddPriceBatchEntity
    /// </summary>
    public class ResClientAddPriceBatchEntity
    {
    }
}
