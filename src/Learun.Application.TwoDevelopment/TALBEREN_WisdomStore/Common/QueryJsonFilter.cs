using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 查询条件（queryJson）逐字段过滤：同名字段相等；复数名（XxxIds、XxxCodes、Xxxs）按逗号分隔的任一值匹配
    /// </summary>
    public static class QueryJsonFilter
    {
        /// <summary>
        /// 按 queryJson 过滤行
        /// </summary>
        /// <param name="rows">数据行</param>
        /// <param name="queryJson">查询条件</param>
        public static IEnumerable<T> Filter<T>(this IEnumerable<T> rows, string queryJson)
        {
            if (queryJson.IsEmpty())
            {
                return rows;
            }
            JObject query = JObject.Parse(queryJson);
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (JProperty field in query.Properties())
            {
                string value = field.Value?.Type == JTokenType.Null ? null : field.Value?.ToString();
                if (value.IsEmpty())
                {
                    continue;
                }
                PropertyInfo property = properties.FirstOrDefault(p => string.Equals(p.Name, field.Name, StringComparison.OrdinalIgnoreCase));
                if (property != null)
                {
                    rows = rows.Where(t => string.Equals(ValueOf(property, t), value, StringComparison.OrdinalIgnoreCase)).ToList();
                    continue;
                }
                if (field.Name.EndsWith("s", StringComparison.OrdinalIgnoreCase))
                {
                    string single = field.Name.Substring(0, field.Name.Length - 1);
                    property = properties.FirstOrDefault(p => string.Equals(p.Name, single, StringComparison.OrdinalIgnoreCase));
                    if (property != null)
                    {
                        HashSet<string> values = new HashSet<string>(value.Split(',').Select(v => v.Trim()).Where(v => v.Length > 0), StringComparer.OrdinalIgnoreCase);
                        rows = rows.Where(t => values.Contains(ValueOf(property, t) ?? "")).ToList();
                    }
                }
            }
            return rows;
        }

        private static string ValueOf(PropertyInfo property, object row)
        {
            object v = property.GetValue(row);
            if (v is DateTime d)
            {
                return d.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return v?.ToString();
        }
    }
}
