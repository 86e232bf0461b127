using Learun.DataBase.Repository;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店会员打上的标签
    /// </summary>
    public class ConsumerTagDetailBLL
    {
        /// <summary>
        /// 会员的标签换成所给的标签
        /// </summary>
        public void SaveBatch(string consumerMainId, string customerId, List<string> tags)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).BeginTrans();
            try
            {
                db.Delete<ConsumerTagDetailEntity>(t => t.ConsumerMainId == consumerMainId);
                foreach (var tag in tags ?? new List<string>())
                {
                    db.Insert(new ConsumerTagDetailEntity { ConsumerTagDetailId = Guid.NewGuid().ToString(), ConsumerTagMainId = tag, ConsumerMainId = consumerMainId, CustomerId = customerId, DeleteMark = 0, EnabledMark = 1, CreateDate = DateTime.Now });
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
        /// 去掉会员的全部标签
        /// </summary>
        public void RemoveTag(string consumerMainId)
        {
            new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).Delete<ConsumerTagDetailEntity>(t => t.ConsumerMainId == consumerMainId);
        }
    }
}
