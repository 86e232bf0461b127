/*
 * Wraps a queryJson string that is parsed once at construction. It reads single texts, integers or
 * comma-separated lists through the QueryJson JObject helpers.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 查询参数（queryJson）解析：字段名不区分大小写（取值见 QueryJson）
    /// </summary>
    internal class QueryParam
    {
        /// <summary>
        /// Parsed once and shared by every getter.
        /// </summary>
        private readonly JObject query;

        public QueryParam(string queryJson)
        {
            query = QueryJson.Parse(queryJson);
        }

        /// <summary>
        /// 取字符串值，空值返回 null
        /// </summary>
        public string Get(string name)
        {
            return query.Text(name);
        }

        /// <summary>
        /// 取整数值，空值返回 null
        /// </summary>
        public int? GetInt(string name)
        {
            return query.Int(name);
        }

        /// <summary>
        /// 取逗号分隔的值集合
        /// </summary>
        public List<string> GetList(string name)
        {
            return query.List(name);
        }
    }
}
