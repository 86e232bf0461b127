using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户加价机制
    /// </summary>
    public partial class StoreClientAddPriceBLL : WisdomStoreBLL<ClientAddPriceEntity>
    {
        /// <summary>
        /// 客户加价机制（可分页；queryJson：customerId）
        /// </summary>
        public IEnumerable<ResClientAddPriceEntity> GetResAddPriceList(string queryJson, Pagination pagination)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResClientAddPriceEntity();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 保存加价机制及其批次、搜索配置（一次事务）：新增或修改加价机制，新增或修改批次，删除要删的批次
        /// </summary>
        public void SaveAddPriceBatchModel(List<EditAddPriceModel> models)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                foreach (var model in models)
                {
                    Save(db, model.AddPriceEntity, t => t.ClientAddPriceId, (t, k) => t.ClientAddPriceId = k);
                    foreach (var batch in model.AddPriceBatchList ?? new List<ClientAddPriceBatchEntity>())
                    {
                        if (batch.ClientAddPriceId.IsEmpty())
                            batch.ClientAddPriceId = model.AddPriceEntity?.ClientAddPriceId;
                        Save(db, batch, t => t.ClientAddPriceBatchId, (t, k) => t.ClientAddPriceBatchId = k);
                    }
                    foreach (var batch in model.DelAddPriceBatchList ?? new List<ClientAddPriceBatchEntity>())
                    {
                        db.Delete<ClientAddPriceBatchEntity>(t => t.ClientAddPriceBatchId == batch.ClientAddPriceBatchId);
                    }
                    if (model.ShopSearchEntity != null)
                        Save(db, model.ShopSearchEntity, t => t.CustomerShopSearchId, (t, k) => t.CustomerShopSearchId = k);
                }
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 保存加价机制及其批次（同 SaveAddPriceBatchModel）
        /// </summary>
        public void SaveAddPriceBatch(List<EditAddPriceModel> models)
        {
            SaveAddPriceBatchModel(models);
        }

        private static void Save<TEntity>(Learun.DataBase.Repository.IRepository db, TEntity entity, Func<TEntity, string> key, Action<TEntity, string> setKey) where TEntity : class, new()
        {
            if (entity == null)
                return;
            string id = key(entity);
            if (id.IsNotEmpty() && db.FindEntity<TEntity>(id) != null)
            {
                db.Update(entity);
                return;
            }
            if (id.IsEmpty())
                setKey(entity, Guid.NewGuid().ToString());
            db.Insert(entity);
        }
    }
}
