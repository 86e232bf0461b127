/*
 * Lists a store's orders for the customer service side. The filter is built from the orderType,
 * shopOrderId and customerId query keys and excludes deleted rows. It returns every match when
 * pagination is null and one page otherwise.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单（门店客户服务用到的部分）
    /// </summary>
    public partial class StoreClientOrderBLL
    {
        /// <summary>
        /// 门店的订单
        /// </summary>
        /// <param name="pagination">分页（为空时不分页）</param>
        /// <param name="queryJson">orderType、shopOrderId（订单ID，逗号分隔）、customerId</param>
        public IEnumerable<ClientOrderEntity> GetPageList(Pagination pagination, string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = LinqExtensions.True<ClientOrderEntity>()
                .Equal(query, "orderType", "OrderType")
                .In(query, "shopOrderId", "OrderId")
                .Equal(query, "customerId", "CustomerId")
                .And(t => t.DeleteMark != 1);
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            return pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
        }
    }
}
