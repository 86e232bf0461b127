/*
 * Pages product-expansion records, optionally limited to a set of product ids. The ProductId array
 * is taken out of the query, the rest of the query goes to GetList, and the results are filtered
 * by the ids and then paged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using Learun.DataBase.Repository;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreProductExpandMainBLL
    /// </summary>
    public partial class StoreProductExpandMainBLL : StoreQueryBLL<ProductExpandMainEntity>
    {
        /// <summary>
        /// 产品扩展列表（queryJson 的 ProductId 为产品主键集合，不区分大小写）
        /// </summary>
        public IEnumerable<ResProductExpandMainEntity> GetExpandPageList(Pagination pagination, string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            // The property is found by scanning names without regard to case, because the JObject
            // indexer matches names exactly.
            var field = query.Properties().FirstOrDefault(t => string.Equals(t.Name, "ProductId", StringComparison.OrdinalIgnoreCase));
            // Only a JSON array is read as ids. A single string or any other value gives an empty
            // list, which means no id filter.
            var ids = field?.Value is JArray array ? array.Select(t => t.ToString()).ToList() : new List<string>();
            // Removing the property keeps ProductId out of the query string that is passed to
            // GetList.
            field?.Remove();
            // List.Contains compares exactly. With ids ["A1"], only ProductId "A1" is kept; an
            // empty list keeps every row.
            var list = GetList(query.ToString()).Where(t => ids.Count == 0 || ids.Contains(t.ProductId));
            // Paging runs after the id filter, so page sizes count only matching rows.
            return MapList<ResProductExpandMainEntity>(Page(list, pagination));
        }
}
}
