/*
 * Provides a generic upsert helper: given a repository, an entity and accessors for its key, it
 * updates an existing row or inserts a new one, generating a GUID key when none is set.
 */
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
    public partial class StoreClientAddPriceBLL
    {

        private static void Save<TEntity>(Learun.DataBase.Repository.IRepository db, TEntity entity, Func<TEntity, string> key, Action<TEntity, string> setKey) where TEntity : class, new()
        {
            if (entity == null)
                return;
            string id = key(entity);
            // Updates only when the key is set and a row with it already exists; a key like "x"
            // with no stored row falls through and is inserted under "x".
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
