using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActivityPrizeModel
    /// </summary>
    public partial class ResActivityPrizeModel
    {
    }
}
