/*
 * Looks up a store consumer by WeChat identifier and counts a consumer's share-log entries for
 * activity rules.
 */
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店消费者（活动服务用到的查询）
    /// </summary>
    public partial class ClientConsumerMainBLL
    {
        /// <summary>
        /// 按微信唯一标识（OpenId 或 UnionId）获取门店消费者
        /// </summary>
        public ClientConsumerMainEntity GetEntityByUniqueId(string customerId, string uniqueId)
        {
            // Matches OpenId or UnionId within one store and returns the first match, or null when
            // there is none.
            return WisdomStoreRepository.Open().FindList<ClientConsumerMainEntity>(t =>
                t.CustomerId == customerId && (t.OpenId == uniqueId || t.UnionId == uniqueId)).FirstOrDefault();
        }

        /// <summary>
        /// 消费者在时间段内的分享次数
        /// </summary>
        /// <param name="queryJson">CustomerId、ConsumerId、ConsumerType、StartDate、EndDate</param>
        public int GetConsumerShareNum(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Text("CustomerId");
            // A missing ConsumerId becomes "-", so the count then covers only logs whose
            // ConsumerId is "-".
            string consumerId = query.Text("ConsumerId") ?? "-";
            int? consumerType = query.Int("ConsumerType");
            var start = query.Date("StartDate");
            var end = query.Date("EndDate");
            // A null CustomerId, ConsumerType, StartDate or EndDate drops that filter. Both date
            // bounds are inclusive: with only StartDate given, every log from that moment on is
            // counted.
            return WisdomStoreRepository.Open().FindList<ConsumerShareLogEntity>(t =>
                t.ConsumerId == consumerId
                && (customerId == null || t.CustomerId == customerId)
                && (consumerType == null || t.ConsumerType == consumerType)
                && (start == null || t.CreateDate >= start)
                && (end == null || t.CreateDate <= end)).Count();
        }
    }
}
