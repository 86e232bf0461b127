/*
 * Reads collection dictionary entries, either all of them or one tenant's entries plus the shared
 * ones, ordered by SortCode and then DicId.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_Collection
{
    /// <summary>
    /// 采集字典
    /// </summary>
    public class StoreCollectionDicBLL
    {
        /// <summary>
        /// 取字典：queryJson 的 TenantId 为门店时取该门店的与通用的，为空时取全部
        /// </summary>
        /// <param name="queryJson">查询条件 {TenantId}</param>
        public IEnumerable<CollectionDicEntity> GetCollectionDicModels(string queryJson)
        {
            var queryParam = queryJson.IsEmpty() ? new JObject() : queryJson.ToJObject();
            string tenantId = (string)queryParam["TenantId"];
            var expression = LinqExtensions.True<CollectionDicEntity>();
            if (!tenantId.IsEmpty())
            {
                // With a TenantId, the tenant sees its own entries and those whose TenantId is
                // null or empty, which act as shared entries. Other tenants' entries are excluded.
                expression = expression.And(t => t.TenantId == tenantId || t.TenantId == null || t.TenantId == "");
            }
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            // ToList runs the query before returning, so callers get a fixed list rather than a
            // deferred query.
            return db.FindList(expression).OrderBy(t => t.SortCode).ThenBy(t => t.DicId).ToList();
        }
    }
}
