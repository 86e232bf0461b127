using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 零售订单（门店客户服务用到的查询）
    /// </summary>
    public partial class StoreClientOrderTocBLL
    {
        /// <summary>
        /// 门店的零售订单
        /// </summary>
        /// <param name="pagination">分页（为空时不分页）</param>
        /// <param name="queryJson">shopOrderId（订单ID，逗号分隔）、customerId</param>
        public IEnumerable<ClientOrderTocEntity> GetPageList(Pagination pagination, string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = LinqExtensions.True<ClientOrderTocEntity>()
                .In(query, "shopOrderId", "OrderId")
                .Equal(query, "customerId", "CustomerId");
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            return pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
        }
    }
}
