using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using Learun.DataBase.Repository;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ConsumerTagMainBLL
    /// </summary>
    public class ConsumerTagMainBLL : StoreQueryBLL<ConsumerTagMainEntity>
    {
            /// <summary>
        /// 打了指定标签的消费者（queryJson：UserId 客户、TagIds 逗号分隔）
        /// </summary>
        public IEnumerable<ConsumerTagMainEntity> GetConsumerMainPageList(string queryJson, Pagination pagination)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string userId = query["UserId"]?.ToString();
            var tagIds = (query["TagIds"]?.ToString() ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            var list = BaseRepository().FindList<ConsumerTagMainEntity>(t => true).Where(t => t.UserId == userId && tagIds.Contains(t.TagId));
            return Page(list, pagination);
        }

        /// <summary>
        /// 在指定品类下没有标签的消费者（queryJson：UserId 客户、CateIds 逗号分隔）
        /// </summary>
        public IEnumerable<ConsumerTagMainEntity> GetConsumerNoTagPageList(string queryJson, Pagination pagination)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string userId = query["UserId"]?.ToString();
            var cateIds = (query["CateIds"]?.ToString() ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            var rows = BaseRepository().FindList<ConsumerTagMainEntity>(t => true).Where(t => t.UserId == userId).ToList();
            var tagged = rows.Where(t => cateIds.Contains(t.CategoryId) && t.TagId.IsNotEmpty()).Select(t => t.OpenId).ToHashSet();
            return Page(rows.Where(t => !tagged.Contains(t.OpenId)).GroupBy(t => t.OpenId).Select(g => g.First()), pagination);
        }
}
}
