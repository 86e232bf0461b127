/*
 * Declares the retail-order operations implemented by StoreClientOrderTocBLL across its partial
 * files. The third argument of GetOrderList is the id list that limits results once a search
 * string is given.
 */
using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial interface StoreClientOrderTocIBLL
    {
        ClientOrderTocEntity GetEntity(string keyValue);
        List<ClientOrderTocEntity> GetOrders(List<string> orderIds, string customerId, string uniqueId = null);
        IEnumerable<ClientOrderTocEntity> GetClientOrderTocEntityList(string queryJson);
        IEnumerable<ClientOrderEntryTocEntity> GetClientOrderEntryTocEntityList(string queryJson);
        void AddOrder(ClientOrderTocEntity entity);
        void EnabledOrder(ClientOrderTocEntity entity, string paymentNo, string paymentMode, string description);
        IEnumerable<ClientOrderTocEntity> GetOrderList(ReqPlusOrderList param, Pagination pagination, List<string> classes);
        int GetOrderConditionNum(ReqOrderListCondition condition);
    }
}
