/*
 * Lists and reads store clerks through ClientCustomerClerkEntity. GetWcfPageList narrows the
 * non-deleted clerks by optional query keys and attaches each clerk's linked-member count. It then
 * sorts pinned clerks first, newest next, and pages the result.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店专属顾问
    /// </summary>
    public partial class ClientCustomerClerkBLL : ClientCustomerClerkIBLL
    {
        /// <summary>
        /// Each call opens a new repository on the WisdomStore connection, so separate calls share
        /// no transaction.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 顾问列表：customerId、customerClerkId、wechatId/consumerCode/uniqueId/loginCountUniqueId/keyword（顾问微信唯一标识）、enCode、searchString；带关联会员数
        /// </summary>
        public IEnumerable<ResCustomerClerkModel> GetWcfPageList(Pagination pagination, string queryJson)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            IEnumerable<ClientCustomerClerkEntity> list = db.FindList<ClientCustomerClerkEntity>(t => t.DeleteMark != 1);
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string clerkId = q.Get("customerClerkId");
            if (clerkId != null) list = list.Where(t => t.CustomerClerkId == clerkId);
            // The first non-null value among the five keys is matched against the clerk's
            // WechatId. For example, given only keyword "x", the clerks with WechatId "x" match.
            string wechatId = q.Get("wechatId") ?? q.Get("consumerCode") ?? q.Get("uniqueId") ?? q.Get("loginCountUniqueId") ?? q.Get("keyword");
            if (wechatId != null) list = list.Where(t => t.WechatId == wechatId);
            string enCode = q.Get("enCode");
            if (enCode != null) list = list.Where(t => t.EnCode == enCode);
            string search = q.Get("searchString");
            // Null name and mobile fields are searched as empty strings instead of throwing.
            if (search != null) list = list.Where(t => (t.RealName ?? "").Contains(search) || (t.NickName ?? "").Contains(search) || (t.Mobile ?? "").Contains(search));

            // All link rows are loaded once and counted per clerk in memory.
            var links = db.FindList<CustomerClerkConsumerLinkEntity>().ToList();
            var result = list.Select(t =>
            {
                var model = new ResCustomerClerkModel();
                t.Mapper(ref model);
                model.ConsumerCount = links.Count(l => l.CustomerClerkId == t.CustomerClerkId);
                return model;
            }).OrderByDescending(t => t.TopMark ?? 0).ThenByDescending(t => t.CreateDate).ToList();
            // When the sort column names TopMark, the pinned-then-newest order built above is kept
            // and paged by hand: records is set, then rows are taken after PageSort.Offset. Any
            // other sort goes to PageSort.Page.
            if (pagination != null && pagination.sidx.IsNotEmpty() && pagination.sidx.Contains("TopMark"))
            {
                pagination.records = result.Count;
                return result.Skip(PageSort.Offset(pagination)).Take(pagination.rows).ToList();
            }
            return PageSort.Page(result, pagination);
        }

        /// <summary>
        /// 按主键取顾问
        /// </summary>
        public ClientCustomerClerkEntity GetEntity(string keyValue)
        {
            // Looks up by key alone, with no DeleteMark filter, unlike the list.
            return BaseRepository().FindEntity<ClientCustomerClerkEntity>(keyValue);
        }
    }
}
