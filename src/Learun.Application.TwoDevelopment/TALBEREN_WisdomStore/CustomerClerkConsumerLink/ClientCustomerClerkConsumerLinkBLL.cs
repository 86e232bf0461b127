/*
 * Lists and saves clerk-member link rows. The page list narrows links by optional keys and
 * resolves each member's OpenId through a ConsumerMainId-to-OpenId map. It also adds the member's
 * LevelNums from ConsumerLinkEntity. Saves use Create for an empty key and Modify otherwise;
 * SaveWcfEntity does the same and adds an optional ConsumerLinkEntity insert, all in one
 * transaction.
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
    /// 顾问-会员关联
    /// </summary>
    public partial class ClientCustomerClerkConsumerLinkBLL : ClientCustomerClerkConsumerLinkIBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 关联列表：customerId、customerClerkId、consumerId、consumerCode（会员微信唯一标识）；带会员的推荐层级
        /// </summary>
        public IEnumerable<ResClerkConsumerLinkModel> GetWcfPageList(Pagination pagination, string queryJson)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            IEnumerable<CustomerClerkConsumerLinkEntity> list = db.FindList<CustomerClerkConsumerLinkEntity>();
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string clerkId = q.Get("customerClerkId");
            if (clerkId != null) list = list.Where(t => t.CustomerClerkId == clerkId);
            string consumerId = q.Get("consumerId");
            if (consumerId != null) list = list.Where(t => t.ConsumerId == consumerId);
            // The OpenId map is built from all member rows and serves both the consumerCode filter
            // and the ConsumerCode output.
            var consumers = db.FindList<ClientConsumerMainEntity>().ToDictionary(t => t.ConsumerMainId, t => t.OpenId);
            string consumerCode = q.Get("consumerCode");
            // consumerCode is compared with the member's OpenId. Links whose ConsumerId is null or
            // has no member row are dropped.
            if (consumerCode != null) list = list.Where(t => t.ConsumerId != null && consumers.ContainsKey(t.ConsumerId) && consumers[t.ConsumerId] == consumerCode);
            var levels = db.FindList<ConsumerLinkEntity>().ToList();
            var result = list.Select(t =>
            {
                var model = new ResClerkConsumerLinkModel();
                t.Mapper(ref model);
                model.ConsumerCode = t.ConsumerId != null && consumers.ContainsKey(t.ConsumerId) ? consumers[t.ConsumerId] : null;
                // LevelNums comes from the first ConsumerLinkEntity with the same ConsumerId, or 0
                // when there is none.
                model.LevelNums = levels.FirstOrDefault(l => l.ConsumerId == t.ConsumerId)?.LevelNums ?? 0;
                return model;
            }).ToList();
            return PageSort.Page(result, pagination);
        }

        /// <summary>
        /// 保存关联（主键为空新增）
        /// </summary>
        public void SaveEntity(string keyValue, CustomerClerkConsumerLinkEntity entity)
        {
            // An empty key means a new row, and Create assigns a GUID and CreateDate. Otherwise
            // Modify sets the key and ModifyDate before the update.
            if (keyValue.IsEmpty())
            {
                entity.Create();
                BaseRepository().Insert(entity);
            }
            else
            {
                entity.Modify(keyValue);
                BaseRepository().Update(entity);
            }
        }

        /// <summary>
        /// 保存顾问关联与会员推荐关系
        /// </summary>
        public void SaveWcfEntity(string keyValue, CustomerClerkConsumerLinkEntity entity, ConsumerLinkEntity consumerLink)
        {
            // Both writes share this one transactional repository instead of a per-call
            // BaseRepository.
            var db = BaseRepository().BeginTrans();
            try
            {
                if (keyValue.IsEmpty())
                {
                    entity.Create();
                    db.Insert(entity);
                }
                else
                {
                    entity.Modify(keyValue);
                    db.Update(entity);
                }
                // The member's recommendation row is inserted as new, never updated, and only when
                // one is supplied.
                if (consumerLink != null)
                {
                    consumerLink.Create();
                    db.Insert(consumerLink);
                }
                db.Commit();
            }
            catch (Exception)
            {
                // On any failure both writes are rolled back together and the exception is
                // rethrown.
                db.Rollback();
                throw;
            }
        }
    }
}
