/*
 * Saves a store device self-check log entry on the WisdomStore connection. An empty key inserts
 * the entity under a new GUID; otherwise the row with keyValue as its key is updated.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店设备自检日志
    /// </summary>
    public class CustomerMachineLogBLL
    {
        /// <summary>
        /// 保存日志：主键为空时新增，否则修改
        /// </summary>
        public void SaveEntity(string keyValue, CustomerMachineLogEntity entity)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            if (keyValue.IsEmpty())
            {
                entity.CustomerMachineLogId = Guid.NewGuid().ToString();
                // A CreateDate the caller already set is kept, and only a missing one gets the
                // current time. The update branch leaves CreateDate as the caller passed it.
                entity.CreateDate = entity.CreateDate ?? DateTime.Now;
                db.Insert(entity);
            }
            else
            {
                entity.CustomerMachineLogId = keyValue;
                db.Update(entity);
            }
        }
    }
}
