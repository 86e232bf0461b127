/*
 * Finds order ids by free-text search and loads the entries of a set of orders. Both methods
 * filter the rows returned by FindList with LINQ.
 */
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商城订单明细
    /// </summary>
    public partial class StoreClientOrderEntryTocBLL
    {
        /// <summary>
        /// 订单号或商品名称、条码含搜索词的订单ID
        /// </summary>
        public IEnumerable<string> GetOrderIds(string searchString)
        {
            var db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            // Null columns are read as empty strings so that Contains does not fail on them. The
            // term matches order number, receiver name or receiver mobile.
            var byNo = db.FindList<ClientOrderTocEntity>().Where(t => (t.OrderNo ?? "").Contains(searchString) || (t.AcceptName ?? "").Contains(searchString) || (t.AcceptMobile ?? "").Contains(searchString)).Select(t => t.OrderId);
            var byEntry = db.FindList<ClientOrderEntryTocEntity>().Where(t => (t.Title ?? "").Contains(searchString) || (t.Barcode ?? "").Contains(searchString)).Select(t => t.OrderId);
            // Union drops duplicates, so an order matched by its header and by its entries appears
            // only once.
            return byNo.Union(byEntry).ToList();
        }

        /// <summary>
        /// 订单的明细
        /// </summary>
        public IEnumerable<ClientOrderEntryTocEntity> GetOrderEntryForOrderId(List<string> orderIds)
        {
            // An empty id list matches nothing and returns an empty list.
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ClientOrderEntryTocEntity>().Where(t => orderIds.Contains(t.OrderId)).ToList();
        }
    }
}
