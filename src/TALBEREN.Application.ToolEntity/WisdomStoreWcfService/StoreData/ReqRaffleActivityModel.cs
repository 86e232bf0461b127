using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqRaffleActivityModel
    /// </summary>
    public partial class ReqRaffleActivityModel
    {
    }
}
