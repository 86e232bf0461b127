using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResClientAddPriceEntity
    /// </summary>
    public class ResClientAddPriceEntity
    {
    }
}
