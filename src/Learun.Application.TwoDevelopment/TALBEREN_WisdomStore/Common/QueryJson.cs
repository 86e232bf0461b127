using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 查询参数（queryJson）解析：键不区分大小写，空值视为未传
    /// </summary>
    internal static class QueryJson
    {
        /// <summary>
        /// 解析查询参数
        /// </summary>
        public static JObject Parse(string queryJson)
        {
            return queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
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
            return pagination == null ? rows.ToList() : Learun.DataBase.Repository.PageSort.Page(rows, pagination);
        }
    }
}
