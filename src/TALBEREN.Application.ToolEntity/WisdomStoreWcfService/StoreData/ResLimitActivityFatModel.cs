using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResLimitActivityFatModel
    /// </summary>
    public partial class ResLimitActivityFatModel
    {
    }
}
