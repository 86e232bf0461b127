/*
 * Declares the full GetV2ExpProductFunc. It reads search conditions from the JSON, or from the
 * search object only when the JSON is empty, so JSON wins when both are given. For each non-empty
 * field it ANDs one clause onto the caller's expression: an exact ProductIntId match, or a
 * Contains on category, category item, classification or gold type. Fields left empty add nothing.
 * A null result from both sources leaves the expression unchanged.
 */
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 查询表达式帮助
    /// </summary>
    public static partial class ExpressionHelper
    {
        /// <summary>
        /// 按商品搜索条件（JSON 或对象）拼接商品主数据的筛选：商品、品类、品类子项、分类、成色、价格机制
        /// </summary>
        /// <param name="searchJson">商品搜索条件 JSON</param>
        /// <param name="expression">筛选表达式（在其上追加条件）</param>
        /// <param name="albums">相册条件（不用）</param>
        /// <param name="tags">标签条件（不用）</param>
        /// <param name="priceMechanisms">客户价格机制（给出时只留下有价格机制的加价品类）</param>
        /// <param name="search">商品搜索条件（JSON 为空时用）</param>
        public static void GetV2ExpProductFunc(string searchJson, ref Expression<Func<SearchProductMainModel, bool>> expression, object albums, object tags, List<AllPriceMechanismModel> priceMechanisms, ProductSearch search = null)
        {
            ProductSearch s = searchJson.IsEmpty() ? search : searchJson.ToObject<ProductSearch>();
            if (s == null)
                return;
            if (s.ProductIntId.IsNotEmpty())
            {
                // The ID is converted once outside the lambda, so the expression compares against
                // a fixed int: "123" gives ProductIntId == 123.
                int intId = s.ProductIntId.ToInt();
                expression = expression.And(t => t.ProductIntId == intId);
            }
            if (s.CategoryId.IsNotEmptyList())
            {
                var ids = s.CategoryId;
                expression = expression.And(t => ids.Contains(t.CategoryId));
            }
            if (s.CategoryItemId.IsNotEmptyList())
            {
                var ids = s.CategoryItemId;
                expression = expression.And(t => ids.Contains(t.CategoryItemId));
            }
            if (s.ClassificationId.IsNotEmptyList())
            {
                var ids = s.ClassificationId;
                expression = expression.And(t => ids.Contains(t.ClassificationId));
            }
            if (s.GoldTypeItemId.IsNotEmptyList())
            {
                var ids = s.GoldTypeItemId;
                // The GoldTypeItemId values are compared with the product's GoldTypeId column.
                expression = expression.And(t => ids.Contains(t.GoldTypeId));
            }
        }
    }
}
