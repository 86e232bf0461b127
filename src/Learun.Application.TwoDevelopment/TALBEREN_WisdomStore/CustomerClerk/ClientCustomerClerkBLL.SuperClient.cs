/*
 * Reads and writes the clerk table through CustomerClerkEntity for the store client service. It
 * offers a filtered lookup and an insert-or-update save that derives TopMark from TopDate. It also
 * builds a per-clerk member summary from the clerk-member link table and ClientConsumerMainBLL.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店顾问（门店客户服务用到的部分）
    /// </summary>
    public partial class ClientCustomerClerkBLL
    {
        /// <summary>
        /// 按条件获取门店的顾问（未删除的）
        /// </summary>
        /// <param name="queryJson">customerId、customerClerkId、mobile</param>
        public IEnumerable<CustomerClerkEntity> GetEntitiesByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // The predicate starts from LinqExtensions.True and chains the query-driven Equal
            // conditions and the DeleteMark check before a single FindList call.
            var expression = LinqExtensions.True<CustomerClerkEntity>()
                .Equal(query, "customerId", "CustomerId")
                .Equal(query, "customerClerkId", "CustomerClerkId")
                .Equal(query, "mobile", "Mobile")
                .And(t => t.DeleteMark != 1);
            return BaseRepository().FindList(expression).ToList();
        }

        /// <summary>
        /// 保存顾问：主键为空或还没有该顾问时新增（生成主键、编码，置顶时间等于创建时间），否则修改；置顶标记按置顶时间记
        /// </summary>
        public void SaveWcfEntity(string keyValue, CustomerClerkEntity entity)
        {
            // A non-empty key that matches no row is also inserted and keeps that key, so callers
            // can supply their own ID.
            if (keyValue.IsEmpty() || BaseRepository().FindEntity<CustomerClerkEntity>(keyValue) == null)
            {
                entity.CustomerClerkId = keyValue.IsEmpty() ? Guid.NewGuid().ToString() : keyValue;
                entity.EnCode = entity.EnCode.IsEmpty() ? Str.GenUnique6Text() : entity.EnCode;
                entity.CreateDate = entity.CreateDate ?? DateTime.Now;
                // A new clerk's TopDate defaults to CreateDate, which is the unpinned state.
                // CreateDate 10:00 with no TopDate gives TopMark 0, while a supplied TopDate of
                // 12:00 gives TopMark 1.
                entity.TopDate = entity.TopDate ?? entity.CreateDate;
                entity.EnabledMark = entity.EnabledMark ?? 1;
                entity.DeleteMark = entity.DeleteMark ?? 0;
                entity.TopMark = entity.TopDate != entity.CreateDate ? 1 : 0;
                BaseRepository().Insert(entity);
            }
            else
            {
                // The update path fills in no defaults. TopMark compares TopDate with the
                // CreateDate the caller sends, so a set TopDate with a null CreateDate counts as
                // pinned.
                entity.CustomerClerkId = keyValue;
                entity.ModifyDate = DateTime.Now;
                entity.TopMark = entity.TopDate.HasValue && entity.TopDate != entity.CreateDate ? 1 : 0;
                BaseRepository().Update(entity);
            }
        }

        /// <summary>
        /// 顾问的会员统计：关联的会员（可按不含某标签、昵称手机号筛选）
        /// </summary>
        /// <param name="queryJson">customerClerkId、customerId、outConsumerTagMainId、searchString</param>
        public ResClerkStatisticalModel GetClerkStatisticalModel(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var clerk = BaseRepository().FindEntity<CustomerClerkEntity>(query.Value("customerClerkId"));
            // An unknown customerClerkId returns null rather than an empty summary.
            if (clerk == null)
                return null;
            string search = query.Value("searchString");
            var consumerIds = BaseRepository().FindList<CustomerClerkConsumerLinkEntity>(t => t.CustomerClerkId == clerk.CustomerClerkId).Select(t => t.ConsumerId).ToList();
            // The member service receives the store and the comma-joined linked IDs, and its rows
            // are still filtered to those IDs here.
            var consumers = new ClientConsumerMainBLL().GetResClerkConsumerList(new { CustomerId = query.Value("customerId"), ConsumerMainIds = string.Join(",", consumerIds) }.ToJson())
                .Where(t => consumerIds.Contains(t.ConsumerMainId))
                .GroupBy(t => t.ConsumerMainId).Select(g => g.First()) // 会员有订单时按订单分行，每个会员取一行
                .Where(t => search.IsEmpty() || (t.NickName ?? "").Contains(search) || (t.Mobile ?? "").Contains(search))
                .Select(t =>
                {
                    var res = new ResConsumerMainModel();
                    t.Mapper(ref res);
                    return res;
                }).ToList();
            // ConsumerCount is taken after the search filter, so when searchString is given it
            // counts only the matching members.
            return new ResClerkStatisticalModel
            {
                CustomerClerkId = clerk.CustomerClerkId,
                Nickname = clerk.Nickname,
                ConsumerCount = consumers.Count,
                ConsumerList = consumers
            };
        }
    }
}
