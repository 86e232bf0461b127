using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 查询参数（queryJson）转查询条件
    /// </summary>
    public static class QueryFilter
    {
        /// <summary>
        /// 按字段逐个取 queryJson 中不为空的值，与实体同名字段相等作为条件
        /// </summary>
        /// <param name="queryJson">查询参数</param>
        /// <param name="fields">参与查询的字段</param>
        public static Expression<Func<T, bool>> Build<T>(string queryJson, params string[] fields)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            Expression<Func<T, bool>> expression = LinqExtensions.True<T>();
            foreach (string field in fields)
            {
                JToken token = queryParam[field];
                if (token == null || token.Type == JTokenType.Null || token.ToString().IsEmpty())
                {
                    continue;
                }
                PropertyInfo property = typeof(T).GetProperty(field);
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = type == typeof(string) ? token.ToString() : token.ToObject(type);
                ParameterExpression t = Expression.Parameter(typeof(T), "t");
                Expression body = Expression.Equal(Expression.Property(t, property), Expression.Constant(value, property.PropertyType));
                expression = expression.And(Expression.Lambda<Func<T, bool>>(body, t));
            }
            return expression;
        }
    }
}
