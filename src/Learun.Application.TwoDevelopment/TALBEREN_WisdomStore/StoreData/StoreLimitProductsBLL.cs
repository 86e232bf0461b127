using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreLimitProducts
    /// </summary>
    public partial class StoreLimitProductsBLL : StoreQueryBLL<LimitProductsEntity>
    {
    }
}
