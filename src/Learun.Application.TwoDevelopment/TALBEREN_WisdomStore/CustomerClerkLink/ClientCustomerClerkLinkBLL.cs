/*
 * Records members binding through a clerk's code. The page list narrows binding rows by store, by
 * member, or by the clerks holding a given EnCode. SaveConsumerLink inserts a binding and inserts
 * or updates the member's clerk link in one transaction.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员绑定顾问码记录
    /// </summary>
    public class ClientCustomerClerkLinkBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 绑定记录：customerId、consumerId、enCode（顾问关联码）
        /// </summary>
        public IEnumerable<CustomerClerkLinkEntity> GetWcfPageList(Pagination pagination, string queryJson)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            IEnumerable<CustomerClerkLinkEntity> list = db.FindList<CustomerClerkLinkEntity>();
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string consumerId = q.Get("consumerId");
            if (consumerId != null) list = list.Where(t => t.ConsumerId == consumerId);
            string enCode = q.Get("enCode");
            if (enCode != null)
            {
                // The code is matched against clerks in any delete or enabled state. If no clerk
                // has the code, the list becomes empty.
                var clerkIds = db.FindList<ClientCustomerClerkEntity>(t => t.EnCode == enCode).Select(t => t.CustomerClerkId).ToList();
                list = list.Where(t => clerkIds.Contains(t.CustomerClerkId));
            }
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 保存绑定记录，并新增或改写会员的专属顾问关联
        /// </summary>
        public void SaveConsumerLink(CustomerClerkLinkEntity linkEntity, CustomerClerkConsumerLinkEntity consumerLinkEntity)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                // Each call inserts a fresh binding row, so repeated bindings accumulate.
                linkEntity.Create();
                db.Insert(linkEntity);
                // The link's own ID decides between insert and update. Modify with that same ID
                // only refreshes ModifyDate.
                if (consumerLinkEntity.CustomerClerkConsumerLinkId.IsEmpty())
                {
                    consumerLinkEntity.Create();
                    db.Insert(consumerLinkEntity);
                }
                else
                {
                    consumerLinkEntity.Modify(consumerLinkEntity.CustomerClerkConsumerLinkId);
                    db.Update(consumerLinkEntity);
                }
                db.Commit();
            }
            catch (Exception)
            {
                // Rolling back also undoes the binding insert, so a failed link write leaves no
                // binding behind. A null consumerLinkEntity fails inside the try and ends here
                // too.
                db.Rollback();
                throw;
            }
        }
    }
}
