using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResGetGoldPrice
    /// </summary>
    public partial class ResGetGoldPrice
    {
    }
}
