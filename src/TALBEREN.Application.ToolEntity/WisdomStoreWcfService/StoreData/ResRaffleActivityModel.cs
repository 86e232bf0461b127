using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResRaffleActivityModel
    /// </summary>
    public partial class ResRaffleActivityModel
    {
    }
}
