/*
 * Builds consumer lists for the organisation and exclusive-service sides. The paged list comes
 * from ConsumerTagMainBLL and can be narrowed to consumers who have a clerk. The clerk list joins
 * consumers, clerk links, clerks and orders in memory to produce one row per consumer order.
 */
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员（消费者）：机构端与专属客服端的查询
    /// </summary>
    public partial class ClientConsumerMainBLL
    {
        /// <summary>
        /// 顾客列表：CustomerId、ClerkId（门店客户ID）、ConsumerMainId、SearchString、ClerkMark=1 只取已关联顾问的顾客；带专属顾问
        /// </summary>
        public IEnumerable<ResConsumerMainModel> GetConsumerPageList(string queryJson, Pagination pagination)
        {
            var q = new QueryParam(queryJson);
            var tagBLL = new ConsumerTagMainBLL();
            // ClerkId takes precedence over CustomerId as the customer id passed to the tag query.
            var list = tagBLL.GetConsumerMainPageList(new
            {
                customerId = q.Get("ClerkId") ?? q.Get("CustomerId"),
                consumerMainId = q.Get("ConsumerMainId"),
                SearchString = q.Get("SearchString")
            }.ToJson()).ToList();
            // Paging happens after this filter, so a page holds only consumers who have an
            // assigned clerk.
            if (q.GetInt("ClerkMark") == 1)
            {
                list = list.Where(t => t.CustomerClerkId.IsNotEmpty()).ToList();
            }
            return Learun.DataBase.Repository.PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 顾客与专属顾问：CustomerId、ConsumerMainIds（会员ID或会员微信唯一标识）、OpenIds（逗号分隔）；
        /// 会员的每个门店订单一行（带 OrderId），没有订单的会员一行
        /// </summary>
        public List<ResClerkConsumerModel> GetResClerkConsumerList(string queryJson)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            // All consumers that are not deleted are loaded, and the query filters below then run
            // in memory.
            IEnumerable<ClientConsumerMainEntity> consumers = db.FindList<ClientConsumerMainEntity>(t => t.DeleteMark != 1);
            string customerId = q.Get("CustomerId");
            if (customerId != null) consumers = consumers.Where(t => t.CustomerId == customerId);
            // Each list key falls back to its singular form. An id matches either ConsumerMainId
            // or OpenId.
            var consumerIds = q.GetList("ConsumerMainIds") ?? q.GetList("ConsumerMainId");
            if (consumerIds != null) consumers = consumers.Where(t => consumerIds.Contains(t.ConsumerMainId) || consumerIds.Contains(t.OpenId));
            var openIds = q.GetList("OpenIds") ?? q.GetList("OpenId");
            if (openIds != null) consumers = consumers.Where(t => openIds.Contains(t.OpenId));
            // Links, clerks and orders are loaded in full so that the join can run in memory.
            var links = db.FindList<CustomerClerkConsumerLinkEntity>().ToList();
            var clerks = db.FindList<ClientCustomerClerkEntity>().ToList();
            var orders = db.FindList<ClientOrderEntity>().ToList();
            return consumers.SelectMany(t =>
            {
                // The consumer's first link picks the clerk. Without a link, the clerk fields in
                // the row are null.
                var clerk = clerks.FirstOrDefault(c => c.CustomerClerkId == links.FirstOrDefault(l => l.ConsumerId == t.ConsumerMainId)?.CustomerClerkId);
                // Orders are matched only by ConsumerMainId. DefaultIfEmpty gives a consumer with
                // no orders one row with a null OrderId. For example, two orders give two rows
                // with the same clerk, and no orders give one row.
                return orders.Where(o => o.ConsumerMainId == t.ConsumerMainId).Select(o => o.OrderId).DefaultIfEmpty().Select(orderId => new ResClerkConsumerModel
                {
                    OrderId = orderId,
                    ConsumerMainId = t.ConsumerMainId,
                    OpenId = t.OpenId,
                    NickName = t.NickName,
                    RealName = t.RealName,
                    Mobile = t.Mobile,
                    CustomerClerkId = clerk?.CustomerClerkId,
                    Contact = clerk?.RealName,
                    ClerkNickname = clerk?.NickName,
                    ClerkMobile = clerk?.Mobile
                });
            }).ToList();
        }

        /// <summary>
        /// 一个顾客与其专属顾问
        /// </summary>
        public ResClerkConsumerModel GetResClerkConsumerModel(string queryJson)
        {
            // Returns the first row from the list, so for a consumer with several orders it is the
            // row for the first order. Returns null when nothing matches.
            return GetResClerkConsumerList(queryJson).FirstOrDefault();
        }
    }
}
