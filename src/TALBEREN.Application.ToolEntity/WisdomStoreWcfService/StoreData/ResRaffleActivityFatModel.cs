using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResRaffleActivityFatModel
    /// </summary>
    public partial class ResRaffleActivityFatModel
    {
    }
}
