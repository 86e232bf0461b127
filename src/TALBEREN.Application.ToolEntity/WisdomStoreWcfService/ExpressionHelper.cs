/*
 * Turns a loosely typed search JSON into filter clauses on SearchProductMainModel. Values
 * normalizes each field, whether it is an array, a comma-separated string or missing, into a list
 * of non-empty strings. GetExpProductFunc then ANDs one Contains clause for each non-empty list.
 * Finally it excludes gold types whose shop search setting is switched off. The StoreOrderV1
 * overload passes its input through this method.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品搜索条件转为表达式
    /// </summary>
    public static partial class ExpressionHelper
    {
        /// <summary>
        /// 按商品搜索条件（品类、金特色、金料、品类项、产品、款号，逗号或数组）叠加条件；
        /// shopSearchSettings 中为该客户关闭的价格体系（EnabledMark 为 0）对应的金料不显示
        /// </summary>
        public static void GetExpProductFunc(string productSearchJson, ref Expression<Func<SearchProductMainModel, bool>> expression,
            List<string> productIds, List<string> notProductIds, List<ShopSearchSetting> shopSearchSettings)
        {
            // An empty JSON gives an empty object, so every lookup is null and adds no clause;
            // JObject.Parse throws on malformed text.
            JObject search = productSearchJson.IsEmpty() ? new JObject() : JObject.Parse(productSearchJson);
            var categoryIds = Values(search["CategoryId"]);
            var classificationIds = Values(search["ClassificationId"]);
            // Both keys feed one list matched against GoldTypeId: GoldTypeId "g1" with
            // GoldTypeItemId ["g2"] gives [g1, g2].
            var goldTypeIds = Values(search["GoldTypeId"]).Concat(Values(search["GoldTypeItemId"])).ToList();
            var categoryItemIds = Values(search["CategoryItemId"]);
            // The caller's IDs are merged into the same list as the JSON IDs, so they widen one
            // Contains clause rather than intersecting with it; a null list adds nothing.
            var ids = Values(search["ProductId"]).Concat(productIds ?? new List<string>()).ToList();
            var notIds = Values(search["NotProductId"]).Concat(notProductIds ?? new List<string>()).ToList();
            // Both the plural and singular keys are accepted and merged.
            var goodsNos = Values(search["GoodsNos"]).Concat(Values(search["GoodsNo"])).ToList();
            if (categoryIds.Count > 0)
            {
                expression = expression.And(t => categoryIds.Contains(t.CategoryId));
            }
            if (classificationIds.Count > 0)
            {
                expression = expression.And(t => classificationIds.Contains(t.ClassificationId));
            }
            if (goldTypeIds.Count > 0)
            {
                expression = expression.And(t => goldTypeIds.Contains(t.GoldTypeId));
            }
            if (categoryItemIds.Count > 0)
            {
                expression = expression.And(t => categoryItemIds.Contains(t.CategoryItemId));
            }
            if (ids.Count > 0)
            {
                expression = expression.And(t => ids.Contains(t.ProductId));
            }
            if (notIds.Count > 0)
            {
                // Exclusion runs alongside inclusion, so an ID present in both ids and notIds is
                // filtered out.
                expression = expression.And(t => !notIds.Contains(t.ProductId));
            }
            if (goodsNos.Count > 0)
            {
                expression = expression.And(t => goodsNos.Contains(t.GoodsNo));
            }
            // Only settings with EnabledMark equal to 0 and a non-empty GoldTypeId close a gold
            // type; a null settings list closes nothing.
            var closed = (shopSearchSettings ?? new List<ShopSearchSetting>()).Where(t => t.EnabledMark == 0 && t.GoldTypeId.IsNotEmpty()).Select(t => t.GoldTypeId).ToList();
            if (closed.Count > 0)
            {
                expression = expression.And(t => !closed.Contains(t.GoldTypeId));
            }
        }

        /// <summary>
        /// Example: "a,,b" gives [a, b], ["x", ""] gives [x], and the number 5 gives ["5"]; parts
        /// are not trimmed, so "a, b" gives "a" and " b".
        /// </summary>
        private static List<string> Values(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return new List<string>();
            }
            if (token.Type == JTokenType.Array)
            {
                return token.Select(v => v.ToString()).Where(v => v.IsNotEmpty()).ToList();
            }
            return token.ToString().Split(',').Where(v => v.IsNotEmpty()).ToList();
        }
    }
}
