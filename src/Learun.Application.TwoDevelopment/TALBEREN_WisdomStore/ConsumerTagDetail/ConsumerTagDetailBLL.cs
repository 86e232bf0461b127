/*
 * Replaces or removes a member's tag links. SaveBatch deletes all of the member's detail rows and
 * inserts one row per distinct tag id, all in one transaction.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员标签明细
    /// </summary>
    public class ConsumerTagDetailBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 会员的标签改为所给的标签
        /// </summary>
        public void SaveBatch(string consumerMainId, string customerId, List<string> tagIds)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                // The delete matches on the member only, not on the customer.
                db.Delete<ConsumerTagDetailEntity>(t => t.ConsumerMainId == consumerMainId);
                // Distinct collapses repeated tag ids. An empty list leaves the member with no
                // tags.
                foreach (var tagId in tagIds.Distinct())
                {
                    var detail = new ConsumerTagDetailEntity { CustomerId = customerId, ConsumerTagMainId = tagId, ConsumerMainId = consumerMainId };
                    detail.Create();
                    db.Insert(detail);
                }
                db.Commit();
            }
            catch (Exception)
            {
                // On failure the delete is rolled back as well, so the old tags remain.
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 移除会员的全部标签
        /// </summary>
        public void RemoveTag(string consumerMainId)
        {
            // Runs as a single delete without a transaction.
            BaseRepository().Delete<ConsumerTagDetailEntity>(t => t.ConsumerMainId == consumerMainId);
        }
    }
}
