/*
 * Manages members' shipping addresses for a store customer. Lists are read with the customer and
 * DeleteMark filters, then narrowed and sorted in memory. Adding or editing an address marked as
 * default first clears the default flag on that member's other addresses in the same transaction,
 * so both changes commit or roll back together. Removal is a soft delete that sets DeleteMark to 1
 * on each address.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员收货地址
    /// </summary>
    public class ConsumerShippingAddressBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 会员收货地址列表（默认地址在前，按排序号）
        /// </summary>
        public IEnumerable<ConsumerShippingAddressEntity> GetShippingAddressList(string customerId, string uniqueId, int? defaultMark, int? addressCategory, string searchString = null, string consumerShippingAddressId = null)
        {
            // Rows are first limited to this customer and to rows not deleted. Each later filter
            // runs in memory, and only when its argument is given.
            var list = BaseRepository().FindList<ConsumerShippingAddressEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).ToList();
            if (uniqueId.IsNotEmpty())
            {
                list = list.Where(t => t.UniqueId == uniqueId).ToList();
            }
            if (defaultMark != null)
            {
                // A null DefaultMark counts as 0, so defaultMark 0 also returns rows that never
                // had the flag set.
                list = list.Where(t => (t.DefaultMark ?? 0) == defaultMark).ToList();
            }
            // A category of 0 is treated like null and applies no filter.
            if (addressCategory != null && addressCategory != 0)
            {
                list = list.Where(t => t.AddressCategory == addressCategory).ToList();
            }
            if (searchString.IsNotEmpty())
            {
                // Matches a substring of the name, mobile or address, with null fields counted as
                // empty.
                list = list.Where(t => (t.AcceptName ?? "").Contains(searchString) || (t.AcceptMobile ?? "").Contains(searchString) || (t.AcceptAddress ?? "").Contains(searchString)).ToList();
            }
            if (consumerShippingAddressId.IsNotEmpty())
            {
                list = list.Where(t => t.ConsumerShippingAddressId == consumerShippingAddressId).ToList();
            }
            // Default addresses come first, then SortCode ascending with null as 0. For example, A
            // (default 1, sort 3), B (null, sort 2) and C (0, sort 1) come back as A, C, B.
            return list.OrderByDescending(t => t.DefaultMark ?? 0).ThenBy(t => t.SortCode ?? 0).ToList();
        }

        /// <summary>
        /// 按编号取会员收货地址
        /// </summary>
        public IEnumerable<ConsumerShippingAddressEntity> GetShippingAddressListForIds(List<string> ids, string customerId)
        {
            // Ids that belong to another customer, are already deleted or do not exist are dropped
            // without error.
            return BaseRepository().FindList<ConsumerShippingAddressEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1).Where(t => ids.Contains(t.ConsumerShippingAddressId)).ToList();
        }

        /// <summary>
        /// 新增收货地址：设为默认时取消同一会员的其他默认地址
        /// </summary>
        public void AddShippingAddress(ConsumerShippingAddressEntity entity)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                // Only a DefaultMark of exactly 1 triggers clearing; any other value is inserted
                // as given.
                if (entity.DefaultMark == 1)
                {
                    ClearDefault(db, entity);
                }
                db.Insert(entity);
                db.Commit();
            }
            catch (Exception)
            {
                // Any failure rolls back both the default clearing and the insert before the
                // exception is rethrown.
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 修改收货地址：设为默认时取消同一会员的其他默认地址
        /// </summary>
        public void EditShippingAddress(ConsumerShippingAddressEntity entity)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                if (entity.DefaultMark == 1)
                {
                    ClearDefault(db, entity);
                }
                // ModifyDate is stamped here, and the rest of the entity is written as passed.
                entity.ModifyDate = DateTime.Now;
                db.Update(entity);
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 取消同一会员其他地址的默认标志
        /// </summary>
        private void ClearDefault(IRepository db, ConsumerShippingAddressEntity entity)
        {
            // The scope is the same customer and UniqueId. The address being saved is excluded so
            // that an edit does not unset its own flag.
            var others = db.FindList<ConsumerShippingAddressEntity>(t => t.CustomerId == entity.CustomerId && t.UniqueId == entity.UniqueId && t.DefaultMark == 1)
                .Where(t => t.ConsumerShippingAddressId != entity.ConsumerShippingAddressId).ToList();
            foreach (var item in others)
            {
                // Each update carries only the key and DefaultMark 0, and it goes through the
                // transaction db.
                db.Update(new ConsumerShippingAddressEntity { ConsumerShippingAddressId = item.ConsumerShippingAddressId, DefaultMark = 0 });
            }
        }

        /// <summary>
        /// 删除收货地址（标记删除），返回删除的条数
        /// </summary>
        public int RemoveList(List<string> ids, string customerId)
        {
            int count = 0;
            // Each address gets its own repository and update, with no shared transaction, so
            // updates made before a failure stay applied.
            foreach (var entity in GetShippingAddressListForIds(ids, customerId))
            {
                // The count is the sum of the values that Update returns.
                count += BaseRepository().Update(new ConsumerShippingAddressEntity { ConsumerShippingAddressId = entity.ConsumerShippingAddressId, DeleteMark = 1, ModifyDate = DateTime.Now });
            }
            return count;
        }
    }
}
