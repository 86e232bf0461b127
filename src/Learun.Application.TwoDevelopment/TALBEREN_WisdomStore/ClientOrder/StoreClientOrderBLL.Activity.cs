/*
 * Counts a consumer's enabled orders for activity task rules. Optional store, consumer type, order
 * type and date range filters are parsed from the query JSON.
 */
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单（活动任务的下单次数）
    /// </summary>
    public partial class StoreClientOrderBLL
    {
        /// <summary>
        /// 消费者在时间段内的有效订单数（订单、下单人类型未记时不作限制）
        /// </summary>
        /// <param name="queryJson">CustomerId、ConsumerId（消费者ID）、ConsumerType、OrderType、StartDate、EndDate</param>
        public int GetStoreOrderNum(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Text("CustomerId");
            // A missing ConsumerId becomes "-", so the count is taken against that literal rather
            // than leaving the consumer unfiltered.
            string consumerId = query.Text("ConsumerId") ?? "-";
            int? consumerType = query.Int("ConsumerType");
            int? orderType = query.Int("OrderType");
            var start = query.Date("StartDate");
            var end = query.Date("EndDate");
            // Orders whose ConsumerType or OrderType is null pass those filters whatever was
            // asked; both date bounds are inclusive.
            return WisdomStoreRepository.Open().FindList<ClientOrderEntity>(t =>
                t.ConsumerMainId == consumerId && t.EnabledMark != 0
                && (customerId == null || t.CustomerId == customerId)
                && (consumerType == null || t.ConsumerType == null || t.ConsumerType == consumerType)
                && (orderType == null || t.OrderType == null || t.OrderType == orderType)
                && (start == null || t.CreateDate >= start)
                && (end == null || t.CreateDate <= end)).Count();
        }
    }
}
