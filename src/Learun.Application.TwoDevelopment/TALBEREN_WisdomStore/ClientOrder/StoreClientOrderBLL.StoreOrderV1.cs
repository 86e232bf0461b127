/*
 * Offers unpaged overloads of the order and order-entry queries, each forwarding its query JSON
 * with a null pagination.
 */
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreClientOrderBLL
    {
        /// <summary>
        /// 订单列表（不分页）
        /// </summary>
        public IEnumerable<ClientOrderEntity> GetClientOrderEntityList(string queryJson)
        {
            return GetClientOrderEntityList(queryJson, null);
        }

        /// <summary>
        /// 订单明细（不分页）
        /// </summary>
        public IEnumerable<ClientOrderEntryEntity> GetClientOrderEntryEntityList(string queryJson)
        {
            return GetClientOrderEntryEntityList(queryJson, null);
        }
    }
}
