using System;
using System.Linq.Expressions;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public static partial class ExpressionHelper
    {
        /// <summary>
        /// 商品搜索条件（不限价格机制）
        /// </summary>
        public static void GetV2ExpProductFunc(string searchJson, ref Expression<Func<SearchProductMainModel, bool>> expression)
        {
            GetV2ExpProductFunc(searchJson, ref expression, null, null, null);
        }
    }
}
