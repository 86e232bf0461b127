using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreClientShopSearchBLL
    /// </summary>
    public partial class StoreClientShopSearchBLL : StoreQueryBLL<ClientShopSearchEntity>
    {
    }
}
