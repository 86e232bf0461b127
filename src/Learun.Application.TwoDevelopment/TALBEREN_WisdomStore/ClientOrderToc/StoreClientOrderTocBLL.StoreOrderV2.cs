/*
 * Inserts an order and its entries in one transaction, binding each entry to the order. On failure
 * it rolls everything back and rethrows.
 */
using Learun.DataBase.Repository;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreClientOrderTocBLL
    {
        /// <summary>
        /// 新增商城订单及其明细（明细可空）
        /// </summary>
        public void AddOrder(ClientOrderTocEntity entity, List<ClientOrderEntryTocEntity> entries)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                // OrderId is not generated here, so the caller must set it before the entries copy
                // it.
                entity.CreateDate = entity.CreateDate ?? DateTime.Now;
                db.Insert(entity);
                foreach (var entry in entries ?? new List<ClientOrderEntryTocEntity>())
                {
                    entry.OrderId = entity.OrderId;
                    db.Insert(entry);
                }
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
        }
    }
}
