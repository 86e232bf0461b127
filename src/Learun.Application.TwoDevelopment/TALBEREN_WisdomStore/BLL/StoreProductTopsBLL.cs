using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 推荐商品配置
    /// </summary>
    public partial class StoreProductTopsBLL : WisdomStoreBLL<ProductTopsEntity>
    {
    }
}
