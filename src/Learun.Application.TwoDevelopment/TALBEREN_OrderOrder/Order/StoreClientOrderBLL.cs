using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
namespace Learun.Application.TwoDevelopment.TALBEREN_OrderOrder
{
    /// <summary>
    /// 门店订单
    /// </summary>
    public class StoreClientOrderBLL : WisdomStoreBLL<ClientOrderEntity>
    {
        /// <summary>
        /// 按条件取列表，queryJson：ReqOrderToc
        /// </summary>
        public IEnumerable<ClientOrderEntity> GetEntitiesByQuery(string queryJson)
        {
            return GetList(queryJson);
        }
    }
}
