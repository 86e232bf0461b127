/*
 * Reads and upserts one store's opening hours, keyed by the store's customer ID; each operation
 * opens its own repository.
 */
using Learun.DataBase.Repository;
using System;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店营业时间
    /// </summary>
    public class StoreBusinessHoursBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取门店营业时间
        /// </summary>
        public BusinessHoursEntity GetEntity(string customerId)
        {
            return BaseRepository().FindEntity<BusinessHoursEntity>(customerId);
        }

        /// <summary>
        /// 保存门店营业时间（没有时新增）
        /// </summary>
        public void SaveEntity(string customerId, string startTime, string endTime)
        {
            // The lookup by customer ID decides between inserting a new row and updating the one
            // found.
            var entity = GetEntity(customerId);
            if (entity == null)
            {
                // New rows start enabled and not deleted; the times are stored as the given
                // strings without parsing.
                BaseRepository().Insert(new BusinessHoursEntity { CustomerId = customerId, StartTime = startTime, EndTime = endTime, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            }
            else
            {
                entity.StartTime = startTime;
                entity.EndTime = endTime;
                // Only the two times and ModifyDate change; the flags and CreateDate stay as
                // loaded.
                entity.ModifyDate = DateTime.Now;
                BaseRepository().Update(entity);
            }
        }
    }
}
