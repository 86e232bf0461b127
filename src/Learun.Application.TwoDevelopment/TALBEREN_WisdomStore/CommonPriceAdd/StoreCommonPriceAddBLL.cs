using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 成色
    /// </summary>
    public partial class StoreCommonPriceAddBLL
    {
        /// <summary>
        /// 获取成色列表
        /// </summary>
        /// <param name="queryJson">查询参数：PriceAddIds（逗号分隔，不分大小写）</param>
        public IEnumerable<CommonPriceAddEntity> GetList(string queryJson)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var expression = LinqExtensions.True<CommonPriceAddEntity>();
            string priceAddIds = queryParam["PriceAddIds"]?.ToString();
            if (priceAddIds.IsNotEmpty())
            {
                List<string> ids = priceAddIds.Split(',').Where(t => t.IsNotEmpty()).Select(t => t.ToUpper()).ToList();
                expression = expression.And(t => ids.Contains(t.PriceAddId.ToUpper()));
            }
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList(expression).OrderBy(t => t.SortCode).ToList();
        }
    }
}
