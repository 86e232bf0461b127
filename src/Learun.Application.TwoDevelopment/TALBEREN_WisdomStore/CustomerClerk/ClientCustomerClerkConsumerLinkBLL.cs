using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾问与会员的关联
    /// </summary>
    public class ClientCustomerClerkConsumerLinkBLL
    {
        /// <summary>
        /// 禁用原顾问，把他的会员转给新顾问
        /// </summary>
        public void ChangeCustomerClerkModel(string originalId, string customerClerkId)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).BeginTrans();
            try
            {
                if (originalId.IsNotEmpty())
                {
                    foreach (var link in db.FindList<CustomerClerkConsumerLinkEntity>(t => t.CustomerClerkId == originalId && t.DeleteMark != 1).ToList())
                    {
                        link.CustomerClerkId = customerClerkId;
                        link.ModifyDate = DateTime.Now;
                        db.Update(link);
                    }
                    var original = db.FindEntity<CustomerClerkEntity>(originalId);
                    if (original != null)
                    {
                        original.EnabledMark = 0;
                        original.ModifyDate = DateTime.Now;
                        db.Update(original);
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
    }
}
