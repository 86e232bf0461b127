using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResClientAddPriceEntity
    /// </summary>
    public partial class ResClientAddPriceEntity : ClientAddPriceEntity
    {
    }
}
