/*
 * Computes per-store order statistics for the admin side from paid orders. Both public methods
 * first resolve the set of stores through StatisticCustomerIds. They then load the enabled orders
 * with PaymentState 3 and narrow them to those stores before counting in memory.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店专属顾问：机构端的实绩统计
    /// </summary>
    public partial class ClientCustomerClerkBLL
    {
        /// <summary>
        /// 统计范围内的门店：CustomerId、CustomerIds（逗号分隔）或 CustomerAdminMainId 下的门店
        /// </summary>
        private static List<string> StatisticCustomerIds(IRepository db, QueryParam q)
        {
            // The three sources are tried in order and the first non-null one wins: a single
            // CustomerId, then the CustomerIds list, then every store whose CustomerAdminMainId
            // matches.
            string customerId = q.Get("CustomerId");
            if (customerId != null) return new List<string> { customerId };
            var customerIds = q.GetList("CustomerIds");
            if (customerIds != null) return customerIds;
            string adminId = q.Get("CustomerAdminMainId");
            return db.FindList<ClientCustomerMainEntity>(t => t.CustomerAdminMainId == adminId).Select(t => t.CustomerId).ToList();
        }

        /// <summary>
        /// 各门店实绩：待确认订单数（已支付、待确认）、累计订单数与金额（已支付）、累计成交顾客数
        /// </summary>
        public List<ResClerkStatisticalModel> GetCustomerStatisticalList(string queryJson)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            var customerIds = StatisticCustomerIds(db, q);
            var orders = db.FindList<ClientOrderTocEntity>(t => t.EnabledMark != 0 && t.PaymentState == 3).Where(t => customerIds.Contains(t.CustomerId)).ToList();
            // Rows are built from customerIds, so a store with no orders still gets a row, with
            // all counts and the amount at zero.
            return customerIds.Select(id =>
            {
                // Consumers are counted by UniqueId, falling back to ConsumerMainId when UniqueId
                // is null, and empty values are dropped. For example, orders keyed "a", "a" and
                // (null, "c") give 2. A null TotalPrice adds 0 to the amount.
                var own = orders.Where(t => t.CustomerId == id).ToList();
                return new ResClerkStatisticalModel
                {
                    CustomerId = id,
                    ConfirmOrderCnt = own.Count(t => t.OrderState == 1),
                    CumulativeOrdersCnt = own.Count,
                    CumulativeConsumersCnt = own.Select(t => t.UniqueId ?? t.ConsumerMainId).Where(t => t.IsNotEmpty()).Distinct().Count(),
                    CumulativeOrderAmount = own.Sum(t => t.TotalPrice ?? 0)
                };
            }).ToList();
        }

        /// <summary>
        /// 待核销订单（已支付、待确认）按门店与订单类型统计：CustomerId/CustomerAdminMainId、AcceptType
        /// </summary>
        public List<ResClerkStatisticalModel> GetPendingStatisticalModel(string queryJson)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            var customerIds = StatisticCustomerIds(db, q);
            // A missing AcceptType leaves the type filter open. Only orders with OrderState 1 are
            // grouped, so a store with no pending orders produces no row, unlike the list above.
            int? acceptType = q.GetInt("AcceptType");
            return db.FindList<ClientOrderTocEntity>(t => t.EnabledMark != 0 && t.PaymentState == 3 && t.OrderState == 1)
                .Where(t => customerIds.Contains(t.CustomerId) && (acceptType == null || t.AcceptType == acceptType))
                .GroupBy(t => new { t.CustomerId, t.AcceptType })
                .Select(g => new ResClerkStatisticalModel { CustomerId = g.Key.CustomerId, AcceptType = g.Key.AcceptType, ConfirmOrderCnt = g.Count() })
                .ToList();
        }
    }
}
