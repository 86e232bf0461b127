using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户成色加价区间（旧版）
    /// </summary>
    public partial class StoreClientAddPriceBatchBLL
    {
        /// <summary>
        /// 获取加价区间
        /// </summary>
        /// <param name="queryJson">查询参数：ClientAddPriceIds（逗号分隔）</param>
        public IEnumerable<ClientAddPriceBatchEntity> GetList(string queryJson)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var expression = LinqExtensions.True<ClientAddPriceBatchEntity>();
            string clientAddPriceIds = queryParam["ClientAddPriceIds"]?.ToString();
            if (clientAddPriceIds.IsNotEmpty())
            {
                List<string> ids = clientAddPriceIds.Split(',').ToList();
                expression = expression.And(t => ids.Contains(t.ClientAddPriceId));
            }
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList(expression).OrderBy(t => t.SortCode).ToList();
        }
    }
}
