using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
namespace Learun.Application.TwoDevelopment.TALBEREN_OrderOrder
{
    /// <summary>
    /// 消费者订单
    /// </summary>
    public class StoreClientOrderTocBLL : WisdomStoreBLL<ClientOrderTocEntity>
    {

    }
}
