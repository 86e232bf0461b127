/*
 * Computes order entries and per-clerk order statistics for store orders. Both methods parse
 * queryJson into a JObject and treat an empty string as an empty query. GetOrderEntitiesByQuery
 * turns a comma-separated id string into a list and hands it to GetOrderEntryForOrderId, which
 * does the database read.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreClientOrderEntryTocBLL
    {
        /// <summary>
        /// 订单明细：queryJson 的 ids（逗号分隔的订单ID）或 OrderId
        /// </summary>
        public IEnumerable<ClientOrderEntryTocEntity> GetOrderEntitiesByQuery(string queryJson)
        {
            var query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            // When both are present, ids wins over OrderId. Blanks between commas are dropped, so
            // "a,,b" yields [a, b]. A missing value yields an empty list, and therefore no
            // entries.
            var ids = ((string)query["ids"] ?? (string)query["OrderId"] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            return GetOrderEntryForOrderId(ids);
        }

        /// <summary>
        /// 导购的订单统计（CustomerClerkId；调用方传的 UniqueId 是导购的微信唯一标识，不是下单会员）：订单数、金额，已付款的单数、金额（已取消、已删除的不计）
        /// </summary>
        public ResOrderStatisticalModel GetOrderStatisticalModel(string queryJson, Pagination pagination)
        {
            var query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = (string)query["CustomerId"];
            string clerkId = (string)query["CustomerClerkId"];
            // Deleted rows are excluded by the repository query, and disabled rows (EnabledMark 0)
            // are excluded in memory. The clerk id is compared with CustomerEmployeeId, and an
            // empty one keeps every employee's orders.
            var orders = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ClientOrderTocEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1)
                .Where(t => t.EnabledMark != 0 && (clerkId.IsEmpty() || t.CustomerEmployeeId == clerkId)).ToList();
            // Only PaymentState 3 counts as paid. A null TotalPrice adds 0 to either sum.
            var paid = orders.Where(t => t.PaymentState == 3).ToList();
            return new ResOrderStatisticalModel
            {
                OrderCount = orders.Count,
                TotalPrice = orders.Sum(t => t.TotalPrice ?? 0),
                PaidCount = paid.Count,
                PaidPrice = paid.Sum(t => t.TotalPrice ?? 0)
            };
        }
    }
}
