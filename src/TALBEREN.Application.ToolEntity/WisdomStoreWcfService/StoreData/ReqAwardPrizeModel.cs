using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqAwardPrizeModel
    /// </summary>
    public partial class ReqAwardPrizeModel
    {
    }
}
