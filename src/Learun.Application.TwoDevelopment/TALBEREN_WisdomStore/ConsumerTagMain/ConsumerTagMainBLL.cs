using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者标签
    /// </summary>
    public class ConsumerTagMainBLL : ConsumerTagMainIBLL
    {
        /// <summary>
        /// 获取带有任一标签的消费者
        /// </summary>
        /// <param name="queryJson">查询参数：UserId（客户ID）、TagIds（逗号分隔）</param>
        /// <param name="pagination">分页（为空不分页）</param>
        public IEnumerable<ResConsumerMainModel> GetConsumerMainPageList(string queryJson, Pagination pagination = null)
        {
            if (IsStoreQuery(queryJson))
                return GetStoreConsumers(queryJson, pagination, true);
            return GetConsumers(queryJson, "TagIds", 1, pagination);
        }

        /// <summary>
        /// 获取浏览过任一品类的消费者
        /// </summary>
        /// <param name="queryJson">查询参数：UserId（客户ID）、CateIds（逗号分隔）</param>
        /// <param name="pagination">分页（为空不分页）</param>
        public IEnumerable<ResConsumerMainModel> GetConsumerNoTagPageList(string queryJson, Pagination pagination = null)
        {
            if (IsStoreQuery(queryJson))
                return GetStoreConsumers(queryJson, pagination, false);
            return GetConsumers(queryJson, "CateIds", 2, pagination);
        }

        /// <summary>
        /// 获取门店的标签（门店自己的和系统标签）
        /// </summary>
        /// <param name="pagination">分页（为空不分页）</param>
        /// <param name="queryJson">查询参数：CustomerId、TagMainName、ConsumerTagMainId</param>
        public IEnumerable<ConsumerTagMainEntity> GetPageList(Pagination pagination, string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Value("CustomerId", "customerId");
            var expression = LinqExtensions.True<ConsumerTagMainEntity>()
                .Equal(query, "TagMainName")
                .Equal(query, "ConsumerTagMainId")
                .Equal(query, "consumerTagMainId", "ConsumerTagMainId")
                .And(t => t.DeleteMark != 1 && (t.IsSys == 1 || t.CustomerId == customerId));
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            return pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
        }

        /// <summary>
        /// 获取标签
        /// </summary>
        /// <param name="queryJson">查询参数：IsSys、EnabledMark、CustomerId</param>
        public IEnumerable<ConsumerTagMainEntity> GetList(string queryJson)
        {
            var expression = QueryJson.Where<ConsumerTagMainEntity>(QueryJson.Parse(queryJson), "IsSys", "EnabledMark", "CustomerId").And(t => t.DeleteMark != 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression);
        }

        #region 门店会员与标签（门店客户服务）

        /// <summary>
        /// 门店的会员查询（参数 customerId）；否则是按浏览标签的查询（参数 UserId）
        /// </summary>
        private static bool IsStoreQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            return query["UserId"] == null && (query["customerId"] != null || query["CustomerId"] != null && query["juicerTags"] == null);
        }

        /// <summary>
        /// 门店的会员，带其标签名（逗号分隔）、顾问
        /// </summary>
        /// <param name="queryJson">customerId、consumerMainId、ConsumerTagMainId（有该标签）、OutConsumerTagMainId（没有该标签）、CustomerClerkId（该顾问的会员）、SearchString（昵称、姓名、手机号）</param>
        /// <param name="pagination">分页</param>
        /// <param name="tagged">true：只取有 ConsumerTagMainId 标签的会员（按标签查会员）</param>
        private static IEnumerable<ResConsumerMainModel> GetStoreConsumers(string queryJson, Pagination pagination, bool tagged)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Value("customerId", "CustomerId");
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var consumers = db.FindList(LinqExtensions.True<ClientConsumerMainEntity>()
                .Equal(query, "consumerMainId", "ConsumerMainId")
                .And(t => t.CustomerId == customerId && t.DeleteMark != 1)).ToList();
            var details = db.FindList<ConsumerTagDetailEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).ToList();
            var tags = db.FindList<ConsumerTagMainEntity>(t => t.DeleteMark != 1 && (t.IsSys == 1 || t.CustomerId == customerId)).ToList();
            var links = db.FindList<CustomerClerkConsumerLinkEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).ToList();
            var clerks = db.FindList<CustomerClerkEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).ToList();
            string tagId = query.Value("ConsumerTagMainId"), outTagId = query.Value("OutConsumerTagMainId"), clerkId = query.Value("CustomerClerkId"), search = query.Value("SearchString");
            var list = consumers
                .Where(c => tagId.IsEmpty() || details.Any(d => d.ConsumerMainId == c.ConsumerMainId && d.ConsumerTagMainId == tagId))
                .Where(c => outTagId.IsEmpty() || !details.Any(d => d.ConsumerMainId == c.ConsumerMainId && d.ConsumerTagMainId == outTagId))
                .Where(c => clerkId.IsEmpty() || links.Any(l => l.ConsumerMainId == c.ConsumerMainId && l.CustomerClerkId == clerkId))
                .Where(c => search.IsEmpty() || (c.NickName ?? "").Contains(search) || (c.RealName ?? "").Contains(search) || (c.Mobile ?? "").Contains(search))
                .OrderByDescending(c => c.CreateDate)
                .Select(c =>
                {
                    var res = new ResConsumerMainModel();
                    c.Mapper(ref res);
                    var names = details.Where(d => d.ConsumerMainId == c.ConsumerMainId).Select(d => tags.FirstOrDefault(t => t.ConsumerTagMainId == d.ConsumerTagMainId)?.TagMainName).Where(t => t.IsNotEmpty()).ToList();
                    res.TagMainName = names.Count > 0 ? string.Join(",", names) : null;
                    var clerk = clerks.FirstOrDefault(k => links.Any(l => l.ConsumerMainId == c.ConsumerMainId && l.CustomerClerkId == k.CustomerClerkId));
                    res.CustomerClerkId = clerk?.CustomerClerkId;
                    res.ClerkNickname = clerk?.Nickname;
                    res.ClerkMobile = clerk?.Mobile;
                    res.Contact = clerk?.Contact;
                    return res;
                }).ToList();
            if (pagination != null)
            {
                pagination.records = list.Count;
                int rows = pagination.rows > 0 ? pagination.rows : list.Count;
                list = list.Skip((System.Math.Max(pagination.page, 1) - 1) * rows).Take(rows).ToList();
            }
            return list;
        }

        /// <summary>
        /// 门店的标签，带打了该标签的会员数
        /// </summary>
        /// <param name="queryJson">customerId、ConsumerTagMainId、SearchString（标签名）、CustomizationMark（1 只取门店自己的）</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResConsumerTagMainList> GetTagPageList(string queryJson, Pagination pagination)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Value("customerId", "CustomerId"), search = query.Value("SearchString");
            bool own = query.Value("CustomizationMark") == "1";
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var details = db.FindList<ConsumerTagDetailEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).ToList();
            var list = GetPageList(null, new { customerId, ConsumerTagMainId = query.Value("ConsumerTagMainId") }.ToJson())
                .Where(t => search.IsEmpty() || (t.TagMainName ?? "").Contains(search))
                .Where(t => !own || t.IsSys != 1)
                .OrderByDescending(t => t.IsSys ?? 0).ThenBy(t => t.CreateDate)
                .Select(t =>
                {
                    var res = new ResConsumerTagMainList();
                    t.Mapper(ref res);
                    res.ConsumerCount = details.Count(d => d.ConsumerTagMainId == t.ConsumerTagMainId);
                    return res;
                }).ToList();
            if (pagination != null)
                pagination.records = list.Count;
            return list;
        }

        /// <summary>
        /// 门店的一个标签，带打了该标签的会员
        /// </summary>
        /// <param name="queryJson">customerId、tagId</param>
        /// <param name="pagination">分页（不用）</param>
        public IEnumerable<ResConsumerTagMain> GetTagMainPageList(string queryJson, Pagination pagination)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Value("customerId", "CustomerId");
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var details = db.FindList<ConsumerTagDetailEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).ToList();
            return GetPageList(null, new { customerId, ConsumerTagMainId = query.Value("tagId") }.ToJson()).Select(t =>
            {
                var res = new ResConsumerTagMain();
                t.Mapper(ref res);
                res.ConsumerMainIds = details.Where(d => d.ConsumerTagMainId == t.ConsumerTagMainId).Select(d => d.ConsumerMainId).ToList();
                res.ConsumerCount = res.ConsumerMainIds.Count;
                return res;
            }).ToList();
        }

        /// <summary>
        /// 获取标签
        /// </summary>
        public ConsumerTagMainEntity GetEntity(string keyValue)
        {
            if (keyValue.IsEmpty())
                return null;
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindEntity<ConsumerTagMainEntity>(keyValue);
        }

        /// <summary>
        /// 保存标签（主键为空时新增），并给所列会员打上
        /// </summary>
        public void SaveBatch(ConsumerTagMainEntity entity, List<string> consumerMainIds)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).BeginTrans();
            try
            {
                if (entity.ConsumerTagMainId.IsEmpty())
                {
                    entity.ConsumerTagMainId = System.Guid.NewGuid().ToString();
                    entity.CreateDate = System.DateTime.Now;
                    entity.EnabledMark = 1;
                    entity.DeleteMark = 0;
                    entity.IsSys = 0;
                    entity.SystemMark = 0;
                    db.Insert(entity);
                }
                else
                {
                    entity.ModifyDate = System.DateTime.Now;
                    db.Update(entity);
                }
                string tagId = entity.ConsumerTagMainId;
                var tagged = db.FindList<ConsumerTagDetailEntity>(t => t.ConsumerTagMainId == tagId && t.CustomerId == entity.CustomerId).Select(t => t.ConsumerMainId).ToList();
                foreach (var consumerMainId in (consumerMainIds ?? new List<string>()).Distinct().Where(t => !tagged.Contains(t)))
                {
                    db.Insert(new ConsumerTagDetailEntity { ConsumerTagDetailId = System.Guid.NewGuid().ToString(), ConsumerTagMainId = tagId, ConsumerMainId = consumerMainId, CustomerId = entity.CustomerId, EnabledMark = 1, DeleteMark = 0, CreateDate = System.DateTime.Now });
                }
                db.Commit();
            }
            catch (System.Exception)
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 删除标签（DeleteMark=1，连同打上的），或从所列会员上移除标签
        /// </summary>
        public void RemoveBatch(ReqConsumerTagMainModel data)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            string tagId = data.ConsumerTagMainId;
            if (data.DeleteMark == 1)
            {
                var entity = db.FindEntity<ConsumerTagMainEntity>(tagId);
                if (entity != null && entity.IsSys != 1)
                {
                    entity.DeleteMark = 1;
                    entity.ModifyDate = System.DateTime.Now;
                    db.Update(entity);
                }
                db.Delete<ConsumerTagDetailEntity>(t => t.ConsumerTagMainId == tagId);
                return;
            }
            var ids = data.ConsumerMainIds ?? new List<string>();
            string customerId = data.CustomerId;
            db.Delete<ConsumerTagDetailEntity>(t => t.ConsumerTagMainId == tagId && ids.Contains(t.ConsumerMainId) && (customerId == null || t.CustomerId == customerId));
        }

        #endregion

        private static IEnumerable<ResConsumerMainModel> GetConsumers(string queryJson, string idsField, int tagType, Pagination pagination)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = queryParam["UserId"]?.ToString();
            List<string> ids = (queryParam[idsField]?.ToString() ?? "").Split(',').Where(t => t.IsNotEmpty()).Select(t => t.ToUpper()).ToList();
            IRepository db = new RepositoryFactory().BaseRepository("WisdomStore");
            var expression = LinqExtensions.True<ConsumerTagLinkEntity>().And(t => t.CustomerId == customerId && t.TagType == tagType && t.TagId != null && ids.Contains(t.TagId.ToUpper()));
            var links = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            return links.Select(t => t.OpenId).Distinct().Select(t => new ResConsumerMainModel { OpenId = t }).ToList();
        }
    }
}
