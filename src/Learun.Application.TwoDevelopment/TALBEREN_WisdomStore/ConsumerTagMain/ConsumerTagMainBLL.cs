using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者标签
    /// </summary>
    public partial class ConsumerTagMainBLL : WisdomStoreBLL<ConsumerTagMainEntity>
    {
        /// <summary>
        /// 获取带有任一标签的消费者
        /// </summary>
        /// <param name="queryJson">查询参数：UserId（客户ID）、TagIds（逗号分隔）</param>
        /// <param name="pagination">分页（为空不分页）</param>
        public IEnumerable<ResConsumerMainModel> GetConsumerMainPageList(string queryJson, Pagination pagination)
        {
            return GetConsumers(queryJson, "TagIds", 1, pagination);
        }

        /// <summary>
        /// 获取浏览过任一品类的消费者
        /// </summary>
        /// <param name="queryJson">查询参数：UserId（客户ID）、CateIds（逗号分隔）</param>
        /// <param name="pagination">分页（为空不分页）</param>
        public IEnumerable<ResConsumerMainModel> GetConsumerNoTagPageList(string queryJson, Pagination pagination)
        {
            return GetConsumers(queryJson, "CateIds", 2, pagination);
        }

        private static IEnumerable<ResConsumerMainModel> GetConsumers(string queryJson, string idsField, int tagType, Pagination pagination)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = queryParam["UserId"]?.ToString();
            List<string> ids = (queryParam[idsField]?.ToString() ?? "").Split(',').Where(t => t.IsNotEmpty()).Select(t => t.ToUpper()).ToList();
            IRepository db = new RepositoryFactory().BaseRepository("WisdomStore");
            var expression = LinqExtensions.True<ConsumerTagLinkEntity>().And(t => t.CustomerId == customerId && t.TagType == tagType && t.TagId != null && ids.Contains(t.TagId.ToUpper()));
            var links = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            return links.Select(t => t.OpenId).Distinct().Select(t => new ResConsumerMainModel { OpenId = t }).ToList();
        }
    }
}
