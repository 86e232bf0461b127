/*
 * Stores a store's skin parameter values. InsertEntity works in one transaction, swapping the
 * older rows for each setting's store, style and parameter key for one new row.
 * DeleteEntityByCustomerId removes a store's settings for one style or for all styles.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店样式参数设置
    /// </summary>
    public partial class StoreSkinParamSettingBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 保存门店的参数设置（同一门店、样式、参数的旧设置被替换）
        /// </summary>
        public bool InsertEntity(List<SkinParamSettingEntity> entities)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                foreach (var entity in entities)
                {
                    // The values are copied into locals so the delete condition captures plain
                    // strings instead of the entity.
                    string customerId = entity.CustomerId, styleId = entity.StyleId, paramKey = entity.ParamKey;
                    // The delete runs before the insert, so one row remains for each store, style
                    // and key. If two entries in one call share that triple, only the last one is
                    // left.
                    db.Delete<SkinParamSettingEntity>(t => t.CustomerId == customerId && t.StyleId == styleId && t.ParamKey == paramKey);
                    entity.SkinParamSettingId = Guid.NewGuid().ToString();
                    db.Insert(entity);
                }
                // The commit happens only after every entity is written. Any exception rolls back
                // all of them and is rethrown, so the method returns true or throws, and never
                // returns false.
                db.Commit();
                return true;
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 删除门店在该样式下的参数设置（恢复默认）
        /// </summary>
        public int DeleteEntityByCustomerId(string customerId, string styleId)
        {
            // A null or empty styleId deletes the store's settings for every style. The count
            // returned comes from the repository's Delete.
            return BaseRepository().Delete<SkinParamSettingEntity>(t => t.CustomerId == customerId && (styleId == null || styleId == "" || t.StyleId == styleId));
        }
    }
}
