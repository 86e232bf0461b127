using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 附加费（金料类别）
    /// </summary>
    public class StoreCommonPriceAddBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 列表，queryJson：PriceAddIds（逗号分隔）、CustomerId（含公共项）
        /// </summary>
        public IEnumerable<StoreCommonPriceAddEntity> GetList(string queryJson)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            Expression<Func<StoreCommonPriceAddEntity, bool>> expression = t => t.EnabledMark != 0;
            string priceAddIds = queryParam["PriceAddIds"]?.ToString();
            if (priceAddIds.IsNotEmpty())
            {
                List<string> ids = priceAddIds.ToUpper().Split(',').Where(t => t.IsNotEmpty()).ToList();
                expression = expression.And(t => ids.Contains(t.PriceAddId.ToUpper()));
            }
            string customerId = queryParam["CustomerId"]?.ToString();
            if (customerId.IsNotEmpty())
            {
                expression = expression.And(t => t.CustomerId == null || t.CustomerId == "" || t.CustomerId == customerId);
            }
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode);
        }
    }
}
