using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户成色加价（旧版）
    /// </summary>
    public partial class StoreClientAddPriceBLL
    {
        /// <summary>
        /// 获取客户成色加价
        /// </summary>
        /// <param name="queryJson">查询参数：customerIds（逗号分隔）、fromMark</param>
        public IEnumerable<ClientAddPriceEntity> GetList(string queryJson)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var expression = LinqExtensions.True<ClientAddPriceEntity>();
            string customerIds = queryParam["customerIds"]?.ToString();
            if (customerIds.IsNotEmpty())
            {
                List<string> ids = customerIds.Split(',').ToList();
                expression = expression.And(t => ids.Contains(t.CustomerId));
            }
            string customerId = queryParam["CustomerId"]?.ToString();
            if (customerId.IsNotEmpty())
            {
                expression = expression.And(t => t.CustomerId == customerId);
            }
            string fromMark = queryParam["fromMark"]?.ToString();
            if (fromMark.IsNotEmpty())
            {
                int mark = fromMark.ToInt();
                expression = expression.And(t => t.FromMark == mark);
            }
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList(expression).ToList();
        }
    }
}
