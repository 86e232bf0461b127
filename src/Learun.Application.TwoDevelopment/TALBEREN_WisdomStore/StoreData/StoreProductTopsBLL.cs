using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreProductTopsBLL
    /// </summary>
    public partial class StoreProductTopsBLL : StoreQueryBLL<ProductTopsEntity>
    {
    }
}
