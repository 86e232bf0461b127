/*
 * Wraps the five-argument GetExpProductFunc. When the JSON is empty but productSearch is given,
 * productSearch is serialized to JSON, so both inputs go through the same parser. The method then
 * ANDs extra clauses from the explicit category, gold-type and category-item lists. These are
 * separate clauses, so an ID list given both here and in the JSON gives the intersection: JSON
 * CategoryId "A,B" with categoryIds [B,C] leaves only B.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public static partial class ExpressionHelper
    {
        /// <summary>
        /// 按商品搜索条件叠加条件：productSearchJson 为空时用 productSearch；另可限定产品类别、成色与品类项
        /// </summary>
        public static void GetExpProductFunc(string productSearchJson, ref Expression<Func<SearchProductMainModel, bool>> expression,
            List<string> productIds, List<string> notProductIds = null, List<ShopSearchSetting> shopSearchSettings = null,
            List<string> categoryIds = null, List<string> goldTypeIds = null, List<string> categoryItemIds = null, ProductSearch productSearch = null)
        {
            // Non-empty JSON always takes precedence; productSearch is ignored unless the JSON is
            // empty.
            GetExpProductFunc(productSearchJson.IsEmpty() && productSearch != null ? productSearch.ToJson() : productSearchJson,
                ref expression, productIds, notProductIds, shopSearchSettings);
            if (categoryIds.IsNotEmptyList())
            {
                expression = expression.And(t => categoryIds.Contains(t.CategoryId));
            }
            if (goldTypeIds.IsNotEmptyList())
            {
                expression = expression.And(t => goldTypeIds.Contains(t.GoldTypeId));
            }
            if (categoryItemIds.IsNotEmptyList())
            {
                expression = expression.And(t => categoryItemIds.Contains(t.CategoryItemId));
            }
        }
    }
}
