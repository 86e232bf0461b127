using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 门店小程序
    /// </summary>
    public partial class APPMainBLL
    {
        /// <summary>
        /// 按条件取一个小程序：customerId、categoryType、source
        /// </summary>
        public APPMainEntity GetEntityByQuery(string queryJson)
        {
            JObject q = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = q.GetValue("customerId", StringComparison.OrdinalIgnoreCase)?.ToString();
            int? categoryType = q.GetValue("categoryType", StringComparison.OrdinalIgnoreCase)?.ToObject<int?>();
            int? source = q.GetValue("source", StringComparison.OrdinalIgnoreCase)?.ToObject<int?>();
            IEnumerable<APPMainEntity> list = new RepositoryFactory().BaseRepository("WisdomStore").FindList<APPMainEntity>();
            if (customerId.IsNotEmpty()) list = list.Where(t => t.CustomerId == customerId);
            if (categoryType != null) list = list.Where(t => t.CategoryType == categoryType);
            if (source != null) list = list.Where(t => t.Source == source);
            return list.FirstOrDefault();
        }
    }
}
