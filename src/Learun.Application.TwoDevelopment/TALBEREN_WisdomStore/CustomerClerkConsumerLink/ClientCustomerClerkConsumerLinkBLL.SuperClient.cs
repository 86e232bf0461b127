/*
 * Moves a clerk's members to another clerk in one transaction. Each link row is repointed and
 * keeps the previous clerk in OriginalId, and then the previous clerk is disabled.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾问与会员的关联（门店客户服务用到的部分）
    /// </summary>
    public partial class ClientCustomerClerkConsumerLinkBLL
    {
        /// <summary>
        /// 禁用原顾问，把他的会员转给新顾问
        /// </summary>
        public void ChangeCustomerClerkModel(string originalId, string customerClerkId)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).BeginTrans();
            try
            {
                // With an empty originalId nothing changes, and the empty transaction is simply
                // committed.
                if (originalId.IsNotEmpty())
                {
                    foreach (var link in db.FindList<CustomerClerkConsumerLinkEntity>(t => t.CustomerClerkId == originalId).ToList())
                    {
                        link.CustomerClerkId = customerClerkId;
                        link.OriginalId = originalId;
                        link.ModifyDate = DateTime.Now;
                        db.Update(link);
                    }
                    var original = db.FindEntity<CustomerClerkEntity>(originalId);
                    if (original != null)
                    {
                        // Only EnabledMark is cleared and DeleteMark stays as it was, so the clerk
                        // still appears in lists that filter on DeleteMark alone.
                        original.EnabledMark = 0;
                        original.ModifyDate = DateTime.Now;
                        db.Update(original);
                    }
                }
                db.Commit();
            }
            catch (Exception)
            {
                // Rolling back before rethrowing means a failure leaves no link half moved, and
                // the caller still sees the error.
                db.Rollback();
                throw;
            }
        }
    }
}
