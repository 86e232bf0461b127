/*
 * A short overload that first runs the full GetV2ExpProductFunc without albums, tags or price
 * mechanisms. It then parses the same JSON again and adds filters for included product IDs,
 * excluded product IDs and goods numbers, which the full overload doesn't apply. Every clause is
 * ANDed on, so each added filter can only narrow the result.
 */
using Learun.Util;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public static partial class ExpressionHelper
    {
        /// <summary>
        /// 按商品搜索条件 JSON 拼接商品主数据的筛选：指定商品、排除商品、货号，再加品类、分类、成色等条件
        /// </summary>
        /// <param name="searchJson">商品搜索条件 JSON</param>
        /// <param name="expression">筛选表达式（在其上追加条件）</param>
        public static void GetV2ExpProductFunc(string searchJson, ref Expression<Func<SearchProductMainModel, bool>> expression)
        {
            GetV2ExpProductFunc(searchJson, ref expression, null, null, null);
            // An empty JSON returns here, and the base call also returned early, so the expression
            // is left unchanged.
            ProductSearch s = searchJson.IsEmpty() ? null : searchJson.ToObject<ProductSearch>();
            if (s == null)
                return;
            if (s.ProductId.IsNotEmptyList())
            {
                // The list is copied to a local, so the expression captures just the list.
                var ids = s.ProductId;
                expression = expression.And(t => ids.Contains(t.ProductId));
            }
            if (s.NotProductId.IsNotEmptyList())
            {
                var ids = s.NotProductId;
                expression = expression.And(t => !ids.Contains(t.ProductId));
            }
            if (s.GoodsNos.IsNotEmptyList())
            {
                var nos = s.GoodsNos;
                expression = expression.And(t => nos.Contains(t.GoodsNo));
            }
        }
    }
}
