using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResClientAddPriceBatchEntity
    /// </summary>
    public partial class ResClientAddPriceBatchEntity : ClientAddPriceBatchEntity
    {
    }
}
