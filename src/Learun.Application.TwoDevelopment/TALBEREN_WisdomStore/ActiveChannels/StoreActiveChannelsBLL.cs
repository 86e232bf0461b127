/*
 * Reads and saves activity channels and their details. GetEntity and GetEntitiesByQuery return one
 * channel or a filtered list of undeleted channels. GetWcfList merges a store's own channels with
 * headquarters channels (empty CustomerId), dropping a headquarters channel when the store has one
 * with the same code. SaveModel writes a channel, a detail and lists of extra channels and details
 * in one transaction, which is rolled back and rethrown on any failure.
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
    /// 活动频道
    /// </summary>
    public partial class StoreActiveChannelsBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取活动频道
        /// </summary>
        public ActiveChannelsEntity GetEntity(string keyValue)
        {
            // An empty key returns null without querying the database.
            if (keyValue.IsEmpty())
                return null;
            return BaseRepository().FindEntity<ActiveChannelsEntity>(keyValue);
        }

        /// <summary>
        /// 按条件获取活动频道
        /// </summary>
        /// <param name="queryJson">ChannelCode、CustomerId、CategoryId</param>
        public IEnumerable<ActiveChannelsEntity> GetEntitiesByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // A lowercase categoryId key in the query also filters the CategoryId column,
            // alongside the CategoryId key itself.
            var expression = QueryJson.Where<ActiveChannelsEntity>(query, "ChannelCode", "CategoryId")
                .Equal(query, "categoryId", "CategoryId")
                .And(t => t.DeleteMark != 1);
            string customerId = query.Value("CustomerId");
            // When a store id is given, headquarters channels (empty CustomerId) are returned
            // along with that store's channels. Without one, channels of every owner are returned.
            if (customerId.IsNotEmpty())
                expression = expression.And(t => t.CustomerId.IsEmpty() || t.CustomerId == customerId);
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 门店的活动频道：门店自己的频道，及门店没有同编码频道的总部频道
        /// </summary>
        /// <param name="queryJson">EnabledMark、CustomerId</param>
        public IEnumerable<ResActiveChannelModel> GetWcfList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Value("CustomerId");
            // A missing CustomerId leaves customerId null, so only headquarters channels (empty
            // CustomerId) pass this filter.
            var expression = QueryJson.Where<ActiveChannelsEntity>(query, "EnabledMark")
                .And(t => t.DeleteMark != 1 && (t.CustomerId.IsEmpty() || t.CustomerId == customerId));
            var list = BaseRepository().FindList(expression).ToList();
            // This set holds the codes the store overrides: every ChannelCode found on a
            // store-owned row.
            var own = new HashSet<string>(list.Where(t => t.CustomerId.IsNotEmpty()).Select(t => t.ChannelCode));
            // Store rows are always kept. Example: headquarters channels A and B plus a store
            // channel B give headquarters A and the store's B.
            return list.Where(t => t.CustomerId.IsNotEmpty() || !own.Contains(t.ChannelCode)).Select(t =>
            {
                var res = new ResActiveChannelModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }

        /// <summary>
        /// 保存活动频道及详情
        /// </summary>
        /// <param name="keyValue">要修改的频道或详情的主键（为空时 entity/detail 新增）</param>
        /// <param name="entity">活动频道</param>
        /// <param name="detail">频道详情</param>
        /// <param name="addList">新增的详情</param>
        /// <param name="upList">修改的详情</param>
        /// <param name="addChannels">新增的频道</param>
        public void SaveModel(string keyValue, ActiveChannelsEntity entity, ChannelDetailsEntity detail, List<ChannelDetailsEntity> addList = null, List<ChannelDetailsEntity> upList = null, List<ActiveChannelsEntity> addChannels = null)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                // One keyValue decides insert or update for both entity and detail: empty means
                // insert, non-empty means update.
                if (entity != null)
                {
                    if (keyValue.IsEmpty())
                    {
                        // An id sent by the caller is kept; only an empty one gets a new Guid.
                        entity.ActiveChannelId = entity.ActiveChannelId.IsEmpty() ? Guid.NewGuid().ToString() : entity.ActiveChannelId;
                        db.Insert(entity);
                    }
                    else
                    {
                        db.Update(entity);
                    }
                }
                if (detail != null)
                {
                    if (keyValue.IsEmpty())
                    {
                        detail.ChannelDetailId = detail.ChannelDetailId.IsEmpty() ? Guid.NewGuid().ToString() : detail.ChannelDetailId;
                        db.Insert(detail);
                    }
                    else
                    {
                        // ModifyDate is stamped only on an updated detail; the channel update
                        // keeps whatever dates the caller sent.
                        detail.ModifyDate = DateTime.Now;
                        db.Update(detail);
                    }
                }
                // List items are written as given, with no ids generated, after the single entity
                // and detail. Null lists are skipped.
                foreach (var item in addChannels ?? new List<ActiveChannelsEntity>())
                    db.Insert(item);
                foreach (var item in addList ?? new List<ChannelDetailsEntity>())
                    db.Insert(item);
                foreach (var item in upList ?? new List<ChannelDetailsEntity>())
                    db.Update(item);
                // The commit happens only after every write. An exception rolls back all of them
                // and is rethrown.
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }
    }
}
