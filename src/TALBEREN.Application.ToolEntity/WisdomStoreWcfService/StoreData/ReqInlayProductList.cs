using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayProductList
    /// </summary>
    public partial class ReqInlayProductList
    {
    }
}
