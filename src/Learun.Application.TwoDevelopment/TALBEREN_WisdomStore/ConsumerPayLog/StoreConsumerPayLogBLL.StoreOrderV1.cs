/*
 * Lists one customer's payment records for a date range and an order-number search, newest first
 * and optionally paged. Each row is mapped to a response model whose dates are formatted strings.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreConsumerPayLogBLL
    {
        /// <summary>
        /// 客户的支付记录：下单时间区间（CreateDateStart ~ CreateDateEnd）、订单号（SearchString），分页
        /// </summary>
        public IEnumerable<ResOrderPayLogModel> GetPayLogPageList(ReqPlusOrderList data, Pagination pagination)
        {
            var search = data.OrderSearch ?? new OrderSearchModel();
            // A non-empty string bound is parsed with DateTime.Parse, which throws on a bad
            // format. Otherwise the typed StartDate or EndDate is used, and null leaves that side
            // of the range open.
            DateTime? start = search.CreateDateStart.IsNotEmpty() ? (DateTime?)DateTime.Parse(search.CreateDateStart) : search.StartDate;
            DateTime? end = search.CreateDateEnd.IsNotEmpty() ? (DateTime?)DateTime.Parse(search.CreateDateEnd) : search.EndDate;
            string customerId = data.CustomerId;
            // The start bound is inclusive and the end bound exclusive. SearchString matches any
            // part of OrderNo, and a null OrderNo is treated as empty.
            var list = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ConsumerPayLogEntity>(t => t.CustomerId == customerId)
                .Where(t => (start == null || t.CreateDate >= start) && (end == null || t.CreateDate < end)
                    && (search.SearchString.IsEmpty() || (t.OrderNo ?? "").Contains(search.SearchString)))
                .OrderByDescending(t => t.CreateDate).ToList();
            // A null pagination returns the whole sorted list.
            var rows = pagination == null ? list : PageSort.Page(list, pagination);
            return rows.Select(t =>
            {
                var model = new ResOrderPayLogModel();
                t.Mapper(ref model);
                // Null dates stay null, and PaymentDate is taken from TradeDate.
                model.CreateDate = t.CreateDate?.ToString("yyyy-MM-dd HH:mm:ss");
                model.PaymentDate = t.TradeDate?.ToString("yyyy-MM-dd HH:mm:ss");
                return model;
            }).ToList();
        }
    }
}
