/*
 * Serves member tags and tag-based member queries for stores. Tag reads go through GetPageList,
 * which loads non-deleted tags and narrows them in memory. Member reads go through QueryConsumers,
 * which loads members, clerk links, live tags and tag details, filters them, and builds models
 * with comma-joined tag names. The paging and statistics methods are built on these two, while the
 * TagIds/CateIds paths read ConsumerTagLinkEntity rows keyed by OpenId instead. SaveBatch and
 * RemoveBatch write tag and detail rows inside one transaction each, rolling back and rethrowing
 * on any exception.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员标签
    /// </summary>
    public partial class ConsumerTagMainBLL : StoreQueryBLL<ConsumerTagMainEntity>, ConsumerTagMainIBLL
    {
        /// <summary>
        /// Each call builds a new repository on WisdomStoreDb.ConnName; the write methods start
        /// their transaction on the instance they receive.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        #region 标签
        /// <summary>
        /// 标签：customerId、consumerTagMainId、tagMainName、searchString、systemMark
        /// </summary>
        public IEnumerable<ConsumerTagMainEntity> GetPageList(Pagination pagination, string queryJson)
        {
            var q = new QueryParam(queryJson);
            // All non-deleted tags are loaded first and every filter below runs in memory, each
            // one only when Get returns a non-null value.
            IEnumerable<ConsumerTagMainEntity> list = BaseRepository().FindList<ConsumerTagMainEntity>(t => t.DeleteMark != 1);
            string customerId = q.Get("customerId");
            // System tags (SystemMark 1) are kept for every customer, so a store sees its own tags
            // plus the shared ones.
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId || t.SystemMark == 1);
            string tagId = q.Get("consumerTagMainId");
            if (tagId != null) list = list.Where(t => t.ConsumerTagMainId == tagId);
            string tagName = q.Get("tagMainName");
            if (tagName != null) list = list.Where(t => t.TagMainName == tagName);
            string search = q.Get("searchString");
            if (search != null) list = list.Where(t => (t.TagMainName ?? "").Contains(search));
            int? systemMark = q.GetInt("systemMark");
            // A null SystemMark counts as 0, so systemMark 0 also selects tags whose mark was
            // never set.
            if (systemMark != null) list = list.Where(t => (t.SystemMark ?? 0) == systemMark);
            return PageSort.Page(list.OrderBy(t => t.SortCode ?? 0).ThenBy(t => t.CreateDate), pagination);
        }

        /// <summary>
        /// 系统与门店标签
        /// </summary>
        public IEnumerable<ConsumerTagMainEntity> GetList(string queryJson)
        {
            return GetPageList(null, queryJson);
        }

        /// <summary>
        /// 按主键取标签
        /// </summary>
        public ConsumerTagMainEntity GetEntity(string keyValue)
        {
            return BaseRepository().FindEntity<ConsumerTagMainEntity>(keyValue);
        }

        /// <summary>
        /// 标签列表（带会员数）
        /// </summary>
        public IEnumerable<ResConsumerTagMainList> GetTagPageList(string queryJson, Pagination pagination)
        {
            // Detail rows of every tag and store are loaded once, and each tag's ConsumerCount
            // counts the rows with its id; tags are fetched with null pagination and paged only at
            // the end.
            var details = BaseRepository().FindList<ConsumerTagDetailEntity>().ToList();
            var list = GetPageList(null, queryJson).Select(t => new ResConsumerTagMainList
            {
                ConsumerTagMainId = t.ConsumerTagMainId,
                TagMainName = t.TagMainName,
                SystemMark = t.SystemMark,
                ConsumerCount = details.Count(d => d.ConsumerTagMainId == t.ConsumerTagMainId)
            });
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 标签详情（带标签下的会员）
        /// </summary>
        public IEnumerable<ResConsumerTagMain> GetTagMainPageList(string queryJson, Pagination pagination)
        {
            var q = new QueryParam(queryJson);
            // The Select is lazy: when each tag is enumerated it runs a full QueryConsumers pass,
            // with several table loads per tag.
            var list = GetPageList(null, queryJson).Select(t =>
            {
                // For a system tag, QueryConsumers skips the tag filter, so ConsumerList holds
                // every member matching customerId rather than only those with detail rows.
                var consumers = GetConsumerMainPageList(new { customerId = q.Get("customerId"), consumerTagMainId = t.ConsumerTagMainId }.ToJson()).ToList();
                return new ResConsumerTagMain
                {
                    ConsumerTagMainId = t.ConsumerTagMainId,
                    TagMainName = t.TagMainName,
                    SystemMark = t.SystemMark,
                    ConsumerCount = consumers.Count,
                    ConsumerList = consumers
                };
            });
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 保存标签，并给所选会员打上该标签
        /// </summary>
        public void SaveBatch(ConsumerTagMainEntity entity, List<string> consumerMainIds)
        {
            // Tag and detail writes share one transaction, and any exception rolls both back
            // before it is rethrown to the caller.
            var db = BaseRepository().BeginTrans();
            try
            {
                if (entity.ConsumerTagMainId.IsEmpty())
                {
                    entity.Create();
                    // New tags default SystemMark to 0; the detail rows below use
                    // entity.ConsumerTagMainId as it stands after this branch.
                    entity.SystemMark = entity.SystemMark ?? 0;
                    db.Insert(entity);
                }
                else
                {
                    db.Update(entity);
                }
                if (consumerMainIds.IsNotEmptyList())
                {
                    // Only members not already linked are inserted, and duplicates in the input
                    // collapse: input [a,a,b] with b already linked inserts one row for a.
                    var existing = db.FindList<ConsumerTagDetailEntity>(t => t.ConsumerTagMainId == entity.ConsumerTagMainId).Select(t => t.ConsumerMainId).ToList();
                    foreach (var consumerMainId in consumerMainIds.Distinct().Where(t => !existing.Contains(t)))
                    {
                        // Details take CustomerId from the saved entity, so on an update it is
                        // whatever the caller sent.
                        var detail = new ConsumerTagDetailEntity { CustomerId = entity.CustomerId, ConsumerTagMainId = entity.ConsumerTagMainId, ConsumerMainId = consumerMainId };
                        detail.Create();
                        db.Insert(detail);
                    }
                }
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 删除标签（DeleteMark=1），或移除标签下所选的会员
        /// </summary>
        public void RemoveBatch(ReqConsumerTagMainModel data)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                string tagId = data.ConsumerTagMainId;
                if (data.DeleteMark == 1)
                {
                    // DeleteMark 1 physically deletes every detail row of the tag, then updates
                    // the tag through an entity that carries only its id and DeleteMark 1.
                    db.Delete<ConsumerTagDetailEntity>(t => t.ConsumerTagMainId == tagId);
                    db.Update(new ConsumerTagMainEntity { ConsumerTagMainId = tagId, DeleteMark = 1 });
                }
                else if (data.ConsumerMainIds.IsNotEmptyList())
                {
                    // Otherwise only the listed members lose the tag; if neither case applies, the
                    // transaction commits with no change.
                    var ids = data.ConsumerMainIds;
                    db.Delete<ConsumerTagDetailEntity>(t => t.ConsumerTagMainId == tagId && ids.Contains(t.ConsumerMainId));
                }
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }
        #endregion

        #region 会员
        /// <summary>
        /// 会员列表：customerId、customerClerkId（顾问关联的会员）、consumerMainId、consumerTagMainId（有该标签）、
        /// outConsumerTagMainId（没有该标签）、juicerTags（有其中任一标签）、SearchString；标签名称逗号拼接
        /// </summary>
        private List<ResConsumerMainModel> QueryConsumers(string queryJson)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            // Members with DeleteMark 1 are excluded, and later filters run in memory over this
            // list.
            IEnumerable<ClientConsumerMainEntity> list = db.FindList<ClientConsumerMainEntity>(t => t.DeleteMark != 1);
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string consumerMainId = q.Get("consumerMainId");
            if (consumerMainId != null) list = list.Where(t => t.ConsumerMainId == consumerMainId);
            // All clerk-member links are loaded without a filter; they serve both the
            // customerClerkId filter and each row's CustomerClerkId.
            var links = db.FindList<CustomerClerkConsumerLinkEntity>().ToList();
            string clerkId = q.Get("customerClerkId");
            if (clerkId != null)
            {
                var ids = links.Where(t => t.CustomerClerkId == clerkId).Select(t => t.ConsumerId).ToList();
                list = list.Where(t => ids.Contains(t.ConsumerMainId));
            }
            var tags = db.FindList<ConsumerTagMainEntity>(t => t.DeleteMark != 1).ToList();
            // Details are kept only when their tag is among the live tags, which guarantees that
            // the First lookup for tag names below finds a match.
            var details = db.FindList<ConsumerTagDetailEntity>().Where(d => tags.Any(t => t.ConsumerTagMainId == d.ConsumerTagMainId)).ToList();
            string tagId = q.Get("consumerTagMainId");
            // When systemMark is 1 or the requested tag is a system tag, the consumerTagMainId
            // filter is skipped, so a system tag matches every member left so far.
            bool systemTag = q.GetInt("systemMark") == 1 || tags.Any(t => t.ConsumerTagMainId == tagId && t.SystemMark == 1);
            if (tagId != null && !systemTag)
            {
                var ids = details.Where(t => t.ConsumerTagMainId == tagId).Select(t => t.ConsumerMainId).ToList();
                list = list.Where(t => ids.Contains(t.ConsumerMainId));
            }
            string outTagId = q.Get("outConsumerTagMainId");
            if (outTagId != null)
            {
                var ids = details.Where(t => t.ConsumerTagMainId == outTagId).Select(t => t.ConsumerMainId).ToList();
                list = list.Where(t => !ids.Contains(t.ConsumerMainId));
            }
            var juicerTags = q.GetList("juicerTags");
            if (juicerTags != null)
            {
                // Tag ids match ignoring case, and a member passes with any one of the listed
                // tags.
                var ids = details.Where(t => juicerTags.Contains(t.ConsumerTagMainId, StringComparer.OrdinalIgnoreCase)).Select(t => t.ConsumerMainId).ToList();
                list = list.Where(t => ids.Contains(t.ConsumerMainId));
            }
            string search = q.Get("SearchString");
            // This is a case-sensitive substring match on real name, nickname or mobile, and null
            // fields count as empty.
            if (search != null) list = list.Where(t => (t.RealName ?? "").Contains(search) || (t.NickName ?? "").Contains(search) || (t.Mobile ?? "").Contains(search));
            // Each remaining member is copied into a ResConsumerMainModel by Mapper, and the list
            // is ordered newest CreateDate first.
            return list.Select(t =>
            {
                var model = new ResConsumerMainModel();
                t.Mapper(ref model);
                var names = details.Where(d => d.ConsumerMainId == t.ConsumerMainId)
                    .Select(d => tags.First(g => g.ConsumerTagMainId == d.ConsumerTagMainId).TagMainName).ToList();
                // The value is null rather than an empty string when the member has no tags;
                // NoTagConsumerCount relies on this.
                model.TagMainName = names.Count > 0 ? string.Join(",", names) : null;
                // If a member has several clerk links, only the first one found is used.
                model.CustomerClerkId = links.FirstOrDefault(l => l.ConsumerId == t.ConsumerMainId)?.CustomerClerkId;
                return model;
            }).OrderByDescending(t => t.CreateDate).ToList();
        }

        /// <summary>
        /// 会员列表（排序分页）
        /// </summary>
        public IEnumerable<ResConsumerMainModel> GetConsumerNoTagSortList(string queryJson, Pagination pagination)
        {
            return PageSort.Page(QueryConsumers(queryJson), pagination);
        }

        /// <summary>
        /// 会员列表（juicerTags 为排除的标签）；UserId + CateIds 时为带这些品类标签的会员（OpenId）
        /// </summary>
        public IEnumerable<ResConsumerMainModel> GetConsumerNoTagPageList(string queryJson, Pagination pagination = null)
        {
            var q = new QueryParam(queryJson);
            // CateIds switches to browsed-category links (TagType 2); that path reads only UserId
            // and the ids and ignores the other filters.
            if (q.Get("CateIds") != null)
            {
                return GetConsumers(queryJson, "CateIds", 2, pagination);
            }
            var juicerTags = q.GetList("juicerTags");
            if (juicerTags == null)
            {
                return PageSort.Page(QueryConsumers(queryJson), pagination);
            }
            var baseQuery = JObject.Parse(queryJson);
            // Here juicerTags means exclusion. The key is removed in any letter case to get the
            // base list, then members having any listed tag are subtracted. With members A, B, C
            // and only A tagged t1, juicerTags [t1] returns B and C.
            baseQuery.Properties().Where(p => string.Equals(p.Name, "juicerTags", StringComparison.OrdinalIgnoreCase)).ToList().ForEach(p => p.Remove());
            var all = QueryConsumers(baseQuery.ToString());
            var tagged = QueryConsumers(queryJson).Select(t => t.ConsumerMainId).ToList();
            return PageSort.Page(all.Where(t => !tagged.Contains(t.ConsumerMainId)), pagination);
        }

        /// <summary>
        /// 会员列表（juicerTags 为包含的标签）；UserId + TagIds 时为带这些商品标签的会员（OpenId）
        /// </summary>
        public IEnumerable<ResConsumerMainModel> GetConsumerMainPageList(string queryJson, Pagination pagination = null)
        {
            if (new QueryParam(queryJson).Get("TagIds") != null)
            {
                // TagIds switches to product-tag links (TagType 1); without it, juicerTags acts as
                // an inclusion filter.
                return GetConsumers(queryJson, "TagIds", 1, pagination);
            }
            return PageSort.Page(QueryConsumers(queryJson), pagination);
        }

        /// <summary>
        /// 带所给商品标签（tagType 1）或品类标签（tagType 2）的会员（OpenId）：UserId 为门店客户
        /// </summary>
        private static IEnumerable<ResConsumerMainModel> GetConsumers(string queryJson, string idsField, int tagType, Pagination pagination)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = queryParam["UserId"]?.ToString();
            // Blank ids are dropped and both sides are upper-cased, so "a1,,B2" matches tag ids a1
            // and b2 in any case; an empty list matches nothing.
            List<string> ids = (queryParam[idsField]?.ToString() ?? "").Split(',').Where(t => t.IsNotEmpty()).Select(t => t.ToUpper()).ToList();
            IRepository db = new RepositoryFactory().BaseRepository("WisdomStore");
            // TagId != null guards the ToUpper call, and UserId is compared with the link's
            // CustomerId.
            var expression = LinqExtensions.True<ConsumerTagLinkEntity>().And(t => t.CustomerId == customerId && t.TagType == tagType && t.TagId != null && ids.Contains(t.TagId.ToUpper()));
            var links = db.FindList(expression);
            // Each OpenId appears once, and OpenId is the only field set on the returned models.
            return PageSort.Page(links.Select(t => t.OpenId).Distinct().Select(t => new ResConsumerMainModel { OpenId = t }).ToList(), pagination);
        }

        /// <summary>
        /// 会员统计：会员总数、今日新增、门店标签数、无标签会员数
        /// </summary>
        public ResStatisticConsumerModel GetStatisticConsumerModel(string queryJson, Pagination pagination)
        {
            // Member counts use the full query, so filters such as consumerTagMainId or
            // SearchString also narrow the totals.
            var consumers = QueryConsumers(queryJson);
            var q = new QueryParam(queryJson);
            // TodayConsumerCount compares against local midnight, so a null CreateDate is not
            // counted. TagCount asks for systemMark 0, which removes the system tags that the
            // customerId filter adds and leaves the store's own tags.
            return new ResStatisticConsumerModel
            {
                ConsumerCount = consumers.Count,
                TodayConsumerCount = consumers.Count(t => t.CreateDate >= DateTime.Today),
                TagCount = GetPageList(null, new { customerId = q.Get("customerId"), systemMark = 0 }.ToJson()).Count(),
                NoTagConsumerCount = consumers.Count(t => t.TagMainName.IsEmpty())
            };
        }
        #endregion
    }
}
