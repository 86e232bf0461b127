using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者
    /// </summary>
    public class ClientConsumerMainBLL : ClientConsumerMainIBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 按条件获取消费者
        /// </summary>
        /// <param name="queryJson">查询参数：ConsumerMainId（也作 consumerMainId）、OpenId（也作 uniqueId）、UnionId、CustomerId</param>
        public ClientConsumerMainEntity GetEntityByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            return BaseRepository().FindList(QueryFilter.Build<ClientConsumerMainEntity>(queryJson, "ConsumerMainId", "OpenId", "UnionId", "CustomerId")
                .Equal(query, "consumerMainId", "ConsumerMainId")
                .Equal(query, "uniqueId", "OpenId")).FirstOrDefault();
        }

        /// <summary>
        /// 保存消费者：主键为空时新增，否则修改
        /// </summary>
        /// <param name="keyValue">消费者ID</param>
        /// <param name="entity">消费者</param>
        public void SaveEntity(string keyValue, ClientConsumerMainEntity entity)
        {
            if (keyValue.IsEmpty())
            {
                entity.ConsumerMainId = Guid.NewGuid().ToString();
                entity.CreateDate = DateTime.Now;
                BaseRepository().Insert(entity);
            }
            else
            {
                entity.ConsumerMainId = keyValue;
                entity.ModifyDate = DateTime.Now;
                BaseRepository().Update(entity);
            }
        }
    
        /// <summary>
        /// 按条件获取消费者
        /// </summary>
        /// <param name="queryJson">查询参数：uniqueId（OpenId）、customerId</param>
        public IEnumerable<ClientConsumerMainEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            return BaseRepository().FindList(LinqExtensions.True<ClientConsumerMainEntity>()
                .Equal(query, "uniqueId", "OpenId")
                .Equal(query, "customerId", "CustomerId")).ToList();
        }

        /// <summary>
        /// 会员及其顾问
        /// </summary>
        /// <param name="queryJson">customerId、consumerMainId</param>
        public ResClerkConsumerModel GetResClerkConsumerModel(string queryJson)
        {
            return GetResClerkConsumerList(queryJson).FirstOrDefault();
        }

        /// <summary>
        /// 门店会员及其顾问
        /// </summary>
        /// <param name="queryJson">customerId、consumerMainId（逗号分隔）、openId（逗号分隔）</param>
        public List<ResClerkConsumerModel> GetResClerkConsumerList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Value("customerId");
            IRepository db = BaseRepository();
            var consumers = db.FindList(LinqExtensions.True<ClientConsumerMainEntity>()
                .In(query, "consumerMainId", "ConsumerMainId")
                .In(query, "openId", "OpenId")
                .And(t => t.CustomerId == customerId)).ToList();
            var links = db.FindList<CustomerClerkConsumerLinkEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).ToList();
            var clerks = db.FindList<CustomerClerkEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).ToList();
            return consumers.Select(c =>
            {
                var link = links.FirstOrDefault(l => l.ConsumerMainId == c.ConsumerMainId);
                var clerk = clerks.FirstOrDefault(k => k.CustomerClerkId == link?.CustomerClerkId);
                return new ResClerkConsumerModel
                {
                    ConsumerMainId = c.ConsumerMainId,
                    OpenId = c.OpenId,
                    NickName = c.NickName,
                    CustomerClerkId = clerk?.CustomerClerkId,
                    ClerkNickname = clerk?.Nickname,
                    ClerkMobile = clerk?.Mobile,
                    Contact = clerk?.Contact,
                    WechatUrl = clerk?.WechatUrl
                };
            }).ToList();
        }

        /// <summary>
        /// 会员的显示标签（标签显示标记为 1 的）
        /// </summary>
        public IEnumerable<NormalTag> GetShowTag(string uniqueId)
        {
            IRepository db = BaseRepository();
            var consumer = db.FindList<ClientConsumerMainEntity>(t => t.OpenId == uniqueId).FirstOrDefault();
            if (consumer == null)
                return new List<NormalTag>();
            var tagIds = db.FindList<ConsumerTagDetailEntity>(t => t.ConsumerMainId == consumer.ConsumerMainId && t.DeleteMark != 1).Select(t => t.ConsumerTagMainId).ToList();
            return db.FindList<ConsumerTagMainEntity>(t => tagIds.Contains(t.ConsumerTagMainId) && t.ShowMark == 1 && t.DeleteMark != 1)
                .Select(t => new NormalTag { TagName = t.TagMainName }).ToList();
        }
    }
}
