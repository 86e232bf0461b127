using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店商品
    /// </summary>
    public class StoreProductBLL
    {
        /// <summary>
        /// 商品列表：门店（CustomerId，为空时不限）的商品，有商品ID时只取这些，分页排序
        /// </summary>
        public IEnumerable<ProductEntity> GetProductList(string customerId, List<string> productIds, Pagination pagination)
        {
            var expression = LinqExtensions.True<ProductEntity>();
            if (!customerId.IsEmpty())
            {
                expression = expression.And(t => t.CustomerId == customerId);
            }
            if (productIds.IsNotEmptyList())
            {
                expression = expression.And(t => productIds.Contains(t.ProductId));
            }
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            return pagination == null ? db.FindList(expression).ToList() : db.FindList(expression, pagination);
        }
    }
}
