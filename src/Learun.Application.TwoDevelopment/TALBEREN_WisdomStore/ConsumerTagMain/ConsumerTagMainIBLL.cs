/*
 * Declares the member-tag operations: tag lists, single and paged tag entities, batch save and
 * removal, consumer lists with or without tags, and consumer statistics.
 */
using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员标签
    /// </summary>
    public interface ConsumerTagMainIBLL
    {
        IEnumerable<ResConsumerTagMainList> GetTagPageList(string queryJson, Pagination pagination);
        IEnumerable<ResConsumerTagMain> GetTagMainPageList(string queryJson, Pagination pagination);
        ConsumerTagMainEntity GetEntity(string keyValue);
        IEnumerable<ConsumerTagMainEntity> GetPageList(Pagination pagination, string queryJson);
        /// <summary>
        /// Takes one tag entity together with the member ids it applies to.
        /// </summary>
        void SaveBatch(ConsumerTagMainEntity entity, List<string> consumerMainIds);
        void RemoveBatch(ReqConsumerTagMainModel data);
        IEnumerable<ResConsumerMainModel> GetConsumerNoTagSortList(string queryJson, Pagination pagination);
        /// <summary>
        /// Pagination is optional here and defaults to null.
        /// </summary>
        IEnumerable<ResConsumerMainModel> GetConsumerNoTagPageList(string queryJson, Pagination pagination = null);
        /// <summary>
        /// Pagination is optional here and defaults to null.
        /// </summary>
        IEnumerable<ResConsumerMainModel> GetConsumerMainPageList(string queryJson, Pagination pagination = null);
        ResStatisticConsumerModel GetStatisticConsumerModel(string queryJson, Pagination pagination);
    }
}
