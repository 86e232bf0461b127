/*
 * Turns a queryJson string into a JObject and reads filter values from it. Keys match ignoring
 * case, and a missing key, a JSON null and an empty string all count as "not given". Equal, In and
 * Owner each add one condition to a LINQ expression, and Equal and In add it only when a value is
 * present. Where chains Equal over several fields, and Same does the value comparison for all of
 * them. Parse must run first, since every other method reads the JObject it returns.
 */
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 查询条件（queryJson）解析：逐个字段生成筛选条件；取文本、整数、时间、列表参数（键不区分大小写，空值视为未传）
    /// </summary>
    public static class QueryJson
    {
        /// <summary>
        /// 解析查询条件
        /// </summary>
        public static JObject Parse(string queryJson)
        {
            // An empty queryJson gives an empty object, so every reader below returns null and no
            // condition is added.
            return queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
        }

        /// <summary>
        /// 取查询条件中第一个不为空的字段值（字段名不区分大小写）
        /// </summary>
        public static string Value(this JObject query, params string[] names)
        {
            // Names are tried in order and the first non-empty value wins, so names "OrderId","Id"
            // against {"OrderId":"","Id":"7"} return "7".
            foreach (var name in names)
            {
                var token = query.GetValue(name, StringComparison.OrdinalIgnoreCase);
                if (token != null && token.Type != JTokenType.Null && token.ToString().IsNotEmpty())
                    return token.ToString();
            }
            return null;
        }

        /// <summary>
        /// 字段等于：查询条件 fields 中每个不为空的值，要求实体同名属性（或 property 指定的属性）相等
        /// </summary>
        public static Expression<Func<T, bool>> Equal<T>(this Expression<Func<T, bool>> expression, JObject query, string field, string property = null)
        {
            string value = query.Value(field);
            if (value == null)
                return expression;
            // The property is looked up once, by exact name, and captured by the lambda; property
            // overrides field when the entity name differs from the query key.
            PropertyInfo info = typeof(T).GetProperty(property ?? field);
            return expression.And(t => Same(info.GetValue(t), value));
        }

        /// <summary>
        /// 字段属于：查询条件中以逗号分隔的值列表，要求实体属性在列表中
        /// </summary>
        public static Expression<Func<T, bool>> In<T>(this Expression<Func<T, bool>> expression, JObject query, string field, string property)
        {
            string value = query.Value(field);
            if (value == null)
                return expression;
            // Empty segments are dropped, so "1,,2" matches 1 or 2, while "," alone leaves an
            // empty list that no row matches.
            List<string> values = value.Split(',').Where(t => t.IsNotEmpty()).ToList();
            PropertyInfo info = typeof(T).GetProperty(property);
            return expression.And(t => values.Any(v => Same(info.GetValue(t), v)));
        }

        /// <summary>
        /// 归属客户：查询条件有该字段时，值为空取总部数据（属性为空），否则取该客户的数据
        /// </summary>
        public static Expression<Func<T, bool>> Owner<T>(this Expression<Func<T, bool>> expression, JObject query, string field, string property)
        {
            // The key's presence, not its value, decides: an absent key adds nothing, but a key
            // holding null or "" selects rows whose property is empty.
            if (query.GetValue(field, StringComparison.OrdinalIgnoreCase) == null)
                return expression;
            string value = query.Value(field);
            PropertyInfo info = typeof(T).GetProperty(property);
            if (value == null)
                return expression.And(t => ((string)info.GetValue(t)).IsEmpty());
            return expression.And(t => Same(info.GetValue(t), value));
        }

        /// <summary>
        /// 多个字段等于
        /// </summary>
        public static Expression<Func<T, bool>> Where<T>(JObject query, params string[] fields)
        {
            // This is the starting expression that each field's condition is And-ed onto; when no
            // field has a value, it is returned unchanged.
            Expression<Func<T, bool>> expression = LinqExtensions.True<T>();
            foreach (var field in fields)
            {
                expression = expression.Equal(query, field);
            }
            return expression;
        }

        private static bool Same(object entityValue, string value)
        {
            // A null property never matches, even when the query supplies a value.
            if (entityValue == null)
                return false;
            if (entityValue is string)
                return string.Equals((string)entityValue, value, StringComparison.OrdinalIgnoreCase);
            // Dates are compared as parsed values rather than as text.
            if (entityValue is DateTime)
                return (DateTime)entityValue == value.ToDate();
            // Other types compare as invariant-culture text, so a decimal 2.50m becomes "2.50" and
            // does not equal "2.5".
            return string.Equals(Convert.ToString(entityValue, System.Globalization.CultureInfo.InvariantCulture), value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 取文本参数，未传或为空时返回 null
        /// </summary>
        public static string Text(this JObject query, params string[] keys)
        {
            foreach (string key in keys)
            {
                JToken token = query.GetValue(key, StringComparison.OrdinalIgnoreCase);
                if (token != null && token.Type != JTokenType.Null && token.ToString().IsNotEmpty())
                {
                    // Json.NET can read date-like strings as Date tokens; they are reformatted to
                    // one fixed pattern so callers get consistent text.
                    return token.Type == JTokenType.Date ? token.ToObject<DateTime>().ToString("yyyy-MM-dd HH:mm:ss") : token.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// 取整数参数，未传或为空时返回 null
        /// </summary>
        public static int? Int(this JObject query, params string[] keys)
        {
            string value = query.Text(keys);
            // Only presence is checked here; turning the text into a number is left to ToInt.
            return value == null ? (int?)null : value.ToInt();
        }

        /// <summary>
        /// 取时间参数，未传或为空时返回 null
        /// </summary>
        public static DateTime? Date(this JObject query, params string[] keys)
        {
            string value = query.Text(keys);
            return value == null ? null : value.ToDateOrNull();
        }

        /// <summary>
        /// 取数组参数（JSON 数组或逗号分隔的文本）
        /// </summary>
        public static List<string> List(this JObject query, params string[] keys)
        {
            foreach (string key in keys)
            {
                JToken token = query.GetValue(key, StringComparison.OrdinalIgnoreCase);
                // Every key is first checked for a JSON array. An array under a later key
                // therefore beats plain text under an earlier key, and ["a","b"] and "a,b" yield
                // the same list.
                if (token is JArray array)
                {
                    return array.Select(t => t.ToString()).Where(t => t.IsNotEmpty()).ToList();
                }
            }
            string text = query.Text(keys);
            return text == null ? null : text.Split(',').Where(t => t.IsNotEmpty()).ToList();
        }

        /// <summary>
        /// 分页或全部
        /// </summary>
        public static List<T> Page<T>(IEnumerable<T> rows, Pagination pagination)
        {
            // A null pagination returns every row as a list.
            return pagination == null ? rows.ToList() : Learun.DataBase.Repository.PageSort.Page(rows, pagination);
        }
    }
}
