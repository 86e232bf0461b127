using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 限时特价商品
    /// </summary>
    public partial class StoreLimitProductsBLL : WisdomStoreBLL<LimitProductsEntity>
    {
    }
}
