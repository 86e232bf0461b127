using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店会员标签
    /// </summary>
    public interface ConsumerTagMainIBLL
    {
        IEnumerable<ResConsumerTagMainList> GetTagPageList(string queryJson, Pagination pagination);
        IEnumerable<ResConsumerMainModel> GetConsumerMainPageList(string queryJson, Pagination pagination = null);
        IEnumerable<ResConsumerTagMain> GetTagMainPageList(string queryJson, Pagination pagination);
        IEnumerable<ResConsumerMainModel> GetConsumerNoTagPageList(string queryJson, Pagination pagination = null);
        IEnumerable<ConsumerTagMainEntity> GetPageList(Pagination pagination, string queryJson);
        ConsumerTagMainEntity GetEntity(string keyValue);
        void SaveBatch(ConsumerTagMainEntity entity, List<string> consumerMainIds);
        void RemoveBatch(ReqConsumerTagMainModel data);
    }
}
