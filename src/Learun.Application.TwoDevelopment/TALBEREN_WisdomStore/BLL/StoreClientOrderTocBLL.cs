using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾客订单
    /// </summary>
    public partial class StoreClientOrderTocBLL : WisdomStoreBLL<ClientOrderTocEntity>
    {
    }
}
