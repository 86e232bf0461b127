/*
 * Reads and saves institution administrator accounts. GetList loads undeleted accounts and filters
 * them in memory by id, store or login name. GetEntityByQuery takes the first match. SaveEntity
 * inserts or updates depending on whether a key is given.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 机构管理员账号
    /// </summary>
    public partial class ClientCustomerAdminMainBLL : ClientCustomerAdminMainIBLL
    {
        /// <summary>
        /// Opens a new repository on each call, so the insert and the update in SaveEntity each use
        /// their own.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 管理员账号：CustomerAdminMainId、CustomerId、LoginName
        /// </summary>
        public IEnumerable<CustomerAdminMainEntity> GetList(string queryJson)
        {
            var q = new QueryParam(queryJson);
            IEnumerable<CustomerAdminMainEntity> list = BaseRepository().FindList<CustomerAdminMainEntity>(t => t.DeleteMark != 1);
            string adminId = q.Get("CustomerAdminMainId");
            // A null parameter leaves its filter off, and login names compare exactly.
            if (adminId != null) list = list.Where(t => t.CustomerAdminMainId == adminId);
            string customerId = q.Get("CustomerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string loginName = q.Get("LoginName");
            if (loginName != null) list = list.Where(t => t.LoginName == loginName);
            return list.ToList();
        }

        /// <summary>
        /// 按条件取一个管理员账号
        /// </summary>
        public CustomerAdminMainEntity GetEntityByQuery(string queryJson)
        {
            // Returns null when nothing matches.
            return GetList(queryJson).FirstOrDefault();
        }

        /// <summary>
        /// 保存管理员账号（主键为空新增）
        /// </summary>
        public void SaveEntity(string keyValue, CustomerAdminMainEntity entity)
        {
            if (keyValue.IsEmpty())
            {
                // Create assigns a new id and creation date, and defaults DeleteMark to 0 and
                // EnabledMark to 1 when they are unset.
                entity.Create();
                BaseRepository().Insert(entity);
            }
            else
            {
                // Modify stamps keyValue as the id and sets ModifyDate, so any id the caller put
                // on the entity is replaced.
                entity.Modify(keyValue);
                BaseRepository().Update(entity);
            }
        }
    }
}
