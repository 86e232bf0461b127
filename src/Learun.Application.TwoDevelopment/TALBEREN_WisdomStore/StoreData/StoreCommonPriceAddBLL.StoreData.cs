/*
 * Builds the list of common markup settings one customer may see, ordered by SortCode and mapped
 * to response models. The list holds enabled system-wide entries with no customer, plus the
 * entries that belong to the CustomerId given in the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using Newtonsoft.Json.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreCommonPriceAddBLL
    /// </summary>
    public partial class StoreCommonPriceAddBLL : StoreQueryBLL<CommonPriceAddEntity>
    {
        /// <summary>
        /// 公共加价体系列表（返回模型，按排序）：有效的系统加价（无客户）与本客户的加价（queryJson：CustomerId）
        /// </summary>
        public IEnumerable<ResCommonPriceAddEntity> GetResCommonPriceAddList(string queryJson)
        {
            // The key is looked up ignoring case. An empty queryJson or a missing key gives null,
            // and then only entries with an empty CustomerId pass the filter.
            string customerId = (queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson)).GetValue("CustomerId", StringComparison.OrdinalIgnoreCase)?.ToString();
            // GetList(null) loads every record, and filtering and ordering then happen in memory.
            // For example, with customerId "abc", entries whose CustomerId is "", "ABC" and "xyz"
            // give the first two.
            return MapList<ResCommonPriceAddEntity>(GetList(null)
                .Where(t => t.EnabledMark != 0 && (t.CustomerId.IsEmpty() || string.Equals(t.CustomerId, customerId, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(t => t.SortCode));
        }
}
}
