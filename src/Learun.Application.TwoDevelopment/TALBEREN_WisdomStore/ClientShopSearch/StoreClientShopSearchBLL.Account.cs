using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户成色展示设置
    /// </summary>
    public partial class StoreClientShopSearchBLL
    {
        /// <summary>
        /// 获取客户成色展示设置
        /// </summary>
        /// <param name="queryJson">查询参数：customerIds（逗号分隔）</param>
        public IEnumerable<ClientShopSearchEntity> GetWcfList(string queryJson)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var expression = LinqExtensions.True<ClientShopSearchEntity>();
            string customerIds = queryParam["customerIds"]?.ToString();
            if (customerIds.IsNotEmpty())
            {
                List<string> ids = customerIds.Split(',').ToList();
                expression = expression.And(t => ids.Contains(t.CustomerId));
            }
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList(expression).ToList();
        }
    }
}
