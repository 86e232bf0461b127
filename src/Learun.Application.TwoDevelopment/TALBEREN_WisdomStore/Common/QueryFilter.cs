using System;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 查询参数（queryJson）转查询条件
    /// </summary>
    public static class QueryFilter
    {
        /// <summary>
        /// 按字段逐个取 queryJson 中不为空的值，与实体同名字段相等作为条件（见 QueryJson.Where）
        /// </summary>
        /// <param name="queryJson">查询参数</param>
        /// <param name="fields">参与查询的字段</param>
        public static Expression<Func<T, bool>> Build<T>(string queryJson, params string[] fields)
        {
            return QueryJson.Where<T>(QueryJson.Parse(queryJson), fields);
        }
    }
}
