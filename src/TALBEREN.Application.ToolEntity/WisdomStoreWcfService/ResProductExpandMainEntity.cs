using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductExpandMainEntity
    /// </summary>
    public partial class ResProductExpandMainEntity : ProductExpandMainEntity
    {
    }
}
