/*
 * Searches and lists store orders. GetOrderIds finds orders whose number, or whose entries' title
 * or barcode, contains the search text. GetOrderList applies store, state, type and date filters,
 * limits results to the given IDs when a search string is present, and pages in memory.
 * GetWcfPageList filters by order IDs, type and customer taken from the query JSON.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单
    /// </summary>
    public partial class StoreClientOrderBLL
    {
        private static IRepository OrderRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 订单号或商品名称、条码含搜索词的订单ID
        /// </summary>
        public IEnumerable<string> GetOrderIds(string searchString)
        {
            var db = OrderRepository();
            // Both tables are loaded whole and matched in memory; null text counts as empty, and
            // an empty search string matches every order.
            var byNo = db.FindList<ClientOrderEntity>().Where(t => (t.OrderNo ?? "").Contains(searchString)).Select(t => t.OrderId);
            var byEntry = db.FindList<ClientOrderEntryEntity>().Where(t => (t.Title ?? "").Contains(searchString) || (t.Barcode ?? "").Contains(searchString)).Select(t => t.OrderId);
            // Union drops IDs found through both the order number and an entry.
            return byNo.Union(byEntry).ToList();
        }

        /// <summary>
        /// 门店的订单：CustomerId、订单状态、订单类型、时间段，搜索时限于 orderIds；新的在前，分页
        /// </summary>
        public IEnumerable<ClientOrderEntity> GetOrderList(ReqPlusOrderList data, Pagination pagination, List<string> orderIds)
        {
            var search = data.OrderSearch ?? new OrderSearchModel();
            IEnumerable<ClientOrderEntity> list = OrderRepository().FindList<ClientOrderEntity>(t => t.EnabledMark != 0);
            if (data.CustomerId.IsNotEmpty()) list = list.Where(t => t.CustomerId == data.CustomerId);
            // With a search string, only orders whose ID is in orderIds remain; the string itself
            // is not matched here.
            if (search.SearchString.IsNotEmpty()) list = list.Where(t => orderIds.Contains(t.OrderId));
            if (search.OrderState != null) list = list.Where(t => t.OrderState == search.OrderState);
            if (search.AcceptType != null) list = list.Where(t => t.AcceptType == search.AcceptType);
            // Both date bounds are inclusive.
            if (search.StartDate != null) list = list.Where(t => t.CreateDate >= search.StartDate);
            if (search.EndDate != null) list = list.Where(t => t.CreateDate <= search.EndDate);
            // Materializing once lets the count and the page slice below reuse the filtered list
            // instead of rerunning the filters.
            list = list.OrderByDescending(t => t.CreateDate).ToList();
            if (pagination == null)
            {
                return list.ToList();
            }
            // The total is set before slicing so the pager sees the full count.
            pagination.records = list.Count();
            return list.Skip(PageSort.Offset(pagination)).Take(pagination.rows).ToList();
        }

        /// <summary>
        /// 订单：orderIds/shopOrderId/shopOrderIds/keyword（订单ID，逗号分隔）、orderType、customerId
        /// </summary>
        public IEnumerable<ClientOrderEntity> GetWcfPageList(Pagination pagination, string queryJson)
        {
            var q = new QueryParam(queryJson);
            IEnumerable<ClientOrderEntity> list = OrderRepository().FindList<ClientOrderEntity>();
            // The first of these keys that yields a list wins, and later keys are ignored.
            var orderIds = q.GetList("orderIds") ?? q.GetList("shopOrderId") ?? q.GetList("shopOrderIds") ?? q.GetList("keyword");
            // Unlike GetOrderList, this method does not check the enabled flag.
            if (orderIds != null) list = list.Where(t => orderIds.Contains(t.OrderId));
            int? orderType = q.GetInt("orderType");
            if (orderType != null) list = list.Where(t => t.OrderType == orderType);
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            return PageSort.Page(list, pagination);
        }
    }
}
