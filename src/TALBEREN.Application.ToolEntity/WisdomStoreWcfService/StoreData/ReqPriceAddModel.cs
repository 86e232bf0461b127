using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqPriceAddModel
    /// </summary>
    public partial class ReqPriceAddModel
    {
    }
}
