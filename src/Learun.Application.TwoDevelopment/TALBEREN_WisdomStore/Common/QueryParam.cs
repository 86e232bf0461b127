using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 查询参数（queryJson）解析：字段名不区分大小写
    /// </summary>
    internal class QueryParam
    {
        private readonly JObject query;

        public QueryParam(string queryJson)
        {
            query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
        }

        /// <summary>
        /// 取字符串值，空值返回 null
        /// </summary>
        public string Get(string name)
        {
            JToken token = query.GetValue(name, StringComparison.OrdinalIgnoreCase);
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }
            string value = token.ToString();
            return value.IsEmpty() ? null : value;
        }

        /// <summary>
        /// 取整数值，空值返回 null
        /// </summary>
        public int? GetInt(string name)
        {
            string value = Get(name);
            return value == null ? (int?)null : value.ToInt();
        }

        /// <summary>
        /// 取逗号分隔的值集合
        /// </summary>
        public List<string> GetList(string name)
        {
            string value = Get(name);
            return value == null ? null : value.Split(',').Where(t => t.IsNotEmpty()).ToList();
        }
    }
}
