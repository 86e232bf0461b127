/*
 * Builds export rows of valid orders for one customer within a date range. Orders with OrderState
 * above 0 and CreateDate inside both bounds are loaded oldest first, and their entries are loaded
 * by order id. The two are joined so that each entry becomes one ValidOrderDetailModel carrying
 * both order and entry fields. The finished list is paged by PageSort.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 零售订单
    /// </summary>
    public partial class StoreClientOrderTocBLL
    {
        /// <summary>
        /// 有效订单明细：门店（CustomerId）在 StartDate 至 EndDate 下的订单中已下单未取消（状态大于 0）的，每个明细一行
        /// </summary>
        /// <param name="queryJson">查询条件 {StartDate, EndDate, CustomerId}</param>
        /// <param name="pagination">分页（为空时不分页）</param>
        public IEnumerable<ValidOrderDetailModel> GetValidOrderDetails(string queryJson, Pagination pagination)
        {
            var queryParam = queryJson.ToJObject();
            string customerId = (string)queryParam["CustomerId"];
            // Both bounds are inclusive, so an order created exactly at EndDate is kept.
            DateTime startDate = queryParam["StartDate"].ToDate(), endDate = queryParam["EndDate"].ToDate();
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var orders = db.FindList<ClientOrderTocEntity>(t => t.CustomerId == customerId && t.OrderState > 0
                    && t.CreateDate >= startDate && t.CreateDate <= endDate)
                .OrderBy(t => t.CreateDate).ToList();
            var orderIds = orders.Select(t => t.OrderId).ToList();
            var entries = db.FindList<ClientOrderEntryTocEntity>(t => orderIds.Contains(t.OrderId)).ToList();
            // This is an inner join: orders without entries produce no row, and an order with
            // three entries produces three rows that repeat its order fields.
            var list = (from order in orders
                        join entry in entries on order.OrderId equals entry.OrderId
                        select new ValidOrderDetailModel
                        {
                            OrderNo = order.OrderNo,
                            TotalPrice = order.TotalPrice,
                            OrderNoToc = order.OrderNoToc,
                            ClerkNickName = order.ClerkNickName,
                            NickNameMobile = order.NickName + "/" + order.Mobile,
                            Title = entry.Title,
                            Barcode = entry.Barcode,
                            CategoryName = entry.CategoryName,
                            GoldWeight = entry.GoldWeight,
                            Quantity = entry.Quantity,
                            GoldPrice = entry.GoldPrice,
                            Fee = entry.Fee,
                            AddFee = entry.AddFee,
                            TotalAddFee = entry.AddFee * entry.GoldWeight,
                            CertificatePrice = entry.CertificatePrice,
                            AccessoryFeePrice = entry.AccessoryFeePrice,
                            SellPrice = entry.SellPrice,
                            ShopGoldPrice = entry.ShopGoldPrice,
                            ShopAddFee = entry.ShopAddFee,
                            ShopAccessoryFeePrice = entry.ShopAccessoryFeePrice,
                            CostPrice = entry.CostPrice,
                            CoverPicture = entry.CoverPicture,
                            Description = order.Description
                        }).ToList();
            return PageSort.Page(list, pagination);
        }
    }
}
