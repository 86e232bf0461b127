using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreClientOrderTocBLL
    /// </summary>
    public partial class StoreClientOrderTocBLL : StoreQueryBLL<ClientOrderTocEntity>
    {
    }
}
