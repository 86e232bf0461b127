using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾客标签
    /// </summary>
    public partial class ConsumerTagMainBLL : WisdomStoreBLL<ConsumerTagMainEntity>
    {
        /// <summary>
        /// 带指定标签的顾客（queryJson：UserId 为门店客户ID，TagIds 逗号分隔）
        /// </summary>
        public IEnumerable<ClientConsumerMainEntity> GetConsumerMainPageList(string queryJson, Pagination pagination)
        {
            var query = queryJson.ToJObject();
            string customerId = query["UserId"]?.ToString();
            var tagIds = (query["TagIds"]?.ToString() ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var consumerIds = BaseRepository().FindList<ConsumerTagMainEntity>(t => t.CustomerId == customerId && tagIds.Contains(t.TagId)).Select(t => t.ConsumerMainId).ToList();
            return Page(BaseRepository().FindList<ClientConsumerMainEntity>(t => consumerIds.Contains(t.ConsumerMainId)), pagination);
        }

        /// <summary>
        /// 没有这些品类标签的顾客（queryJson：UserId 为门店客户ID，CateIds 逗号分隔）
        /// </summary>
        public IEnumerable<ClientConsumerMainEntity> GetConsumerNoTagPageList(string queryJson, Pagination pagination)
        {
            var query = queryJson.ToJObject();
            string customerId = query["UserId"]?.ToString();
            var cateIds = (query["CateIds"]?.ToString() ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var tagged = BaseRepository().FindList<ConsumerTagMainEntity>(t => t.CustomerId == customerId && cateIds.Contains(t.TagId)).Select(t => t.ConsumerMainId).ToList();
            return Page(BaseRepository().FindList<ClientConsumerMainEntity>(t => t.CustomerId == customerId && !tagged.Contains(t.ConsumerMainId)), pagination);
        }
    }
}
