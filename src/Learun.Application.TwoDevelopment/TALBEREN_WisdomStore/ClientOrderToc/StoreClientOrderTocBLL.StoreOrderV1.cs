/*
 * Adds convenience overloads and order counting to the retail order logic. The overloads forward
 * to the paged or unfiltered versions. AddOrder fills a missing key and creation time before
 * inserting. The payment overload of EnabledOrder merges optional payment fields before saving,
 * and GetOrderConditionNum counts the rows Filter returns.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreClientOrderTocBLL
    {
        /// <summary>
        /// 客户（门店）的订单，可限定会员
        /// </summary>
        public List<ClientOrderTocEntity> GetOrders(List<string> orderIds, string customerId, string uniqueId = null)
        {
            // A null id list becomes empty and so yields no orders. An empty customerId or
            // uniqueId leaves that limit off.
            return GetOrders(orderIds ?? new List<string>())
                .Where(t => (customerId.IsEmpty() || t.CustomerId == customerId) && (uniqueId.IsEmpty() || t.UniqueId == uniqueId)).ToList();
        }

        /// <summary>
        /// 订单列表（不分页）
        /// </summary>
        public IEnumerable<ClientOrderTocEntity> GetClientOrderTocEntityList(string queryJson)
        {
            return GetClientOrderTocEntityList(queryJson, null);
        }

        /// <summary>
        /// 订单明细（不分页）
        /// </summary>
        public IEnumerable<ClientOrderEntryTocEntity> GetClientOrderEntryTocEntityList(string queryJson)
        {
            return GetClientOrderEntryTocEntityList(queryJson, null);
        }

        /// <summary>
        /// 新增订单
        /// </summary>
        public void AddOrder(ClientOrderTocEntity entity)
        {
            // A caller-given OrderId is kept and only an empty one gets a new Guid. A CreateDate
            // that is already set is not replaced.
            entity.OrderId = entity.OrderId.IsEmpty() ? Guid.NewGuid().ToString() : entity.OrderId;
            entity.CreateDate = entity.CreateDate ?? DateTime.Now;
            new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).Insert(entity);
        }

        /// <summary>
        /// 保存订单状态，并记下给定的支付单号、支付方式与备注
        /// </summary>
        public void EnabledOrder(ClientOrderTocEntity entity, string paymentNo, string paymentMode, string description)
        {
            // Only a null argument keeps the stored value; an empty string overwrites it.
            entity.PaymentNo = paymentNo ?? entity.PaymentNo;
            entity.PaymentMode = paymentMode ?? entity.PaymentMode;
            entity.Description = description ?? entity.Description;
            EnabledOrder(entity);
        }

        /// <summary>
        /// 按筛选条件计数
        /// </summary>
        public int GetOrderConditionNum(ReqOrderListCondition condition)
        {
            // Counts the full filtered list, so paging never affects the number.
            return Filter(condition.CustomerId, condition.OrderSearch, condition.CustomerClerkIds).Count;
        }

        /// <summary>
        /// Lists one customer's non-deleted orders, newest first. Each search field is applied only
        /// when set, and clerk ids only when the list is non-empty. The search text matches order
        /// number, receiver name or receiver mobile.
        /// </summary>
        private static List<ClientOrderTocEntity> Filter(string customerId, OrderSearchModel search, List<string> clerkIds)
        {
            search = search ?? new OrderSearchModel();
            // StartDate wins over CreateDateStart, which is parsed only when non-empty. The end
            // bound follows the same rule and is exclusive, so an order created exactly at it is
            // left out.
            DateTime? start = search.StartDate ?? (search.CreateDateStart.IsNotEmpty() ? (DateTime?)DateTime.Parse(search.CreateDateStart) : null);
            DateTime? end = search.EndDate ?? (search.CreateDateEnd.IsNotEmpty() ? (DateTime?)DateTime.Parse(search.CreateDateEnd) : null);
            string text = search.SearchString;
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ClientOrderTocEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1)
                .Where(t => (search.OrderState == null || t.OrderState == search.OrderState)
                    && (search.AcceptType == null || t.AcceptType == search.AcceptType)
                    && (start == null || t.CreateDate >= start)
                    && (end == null || t.CreateDate < end)
                    && (clerkIds == null || clerkIds.Count == 0 || clerkIds.Contains(t.CustomerEmployeeId))
                    && (text.IsEmpty() || (t.OrderNo ?? "").Contains(text) || (t.AcceptName ?? "").Contains(text) || (t.AcceptMobile ?? "").Contains(text)))
                .OrderByDescending(t => t.CreateDate).ToList();
        }
    }
}
