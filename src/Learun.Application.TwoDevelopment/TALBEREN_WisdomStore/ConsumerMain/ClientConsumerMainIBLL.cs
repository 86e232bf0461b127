using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店会员（消费者）
    /// </summary>
    public interface ClientConsumerMainIBLL
    {
        ClientConsumerMainEntity GetEntityByQuery(string queryJson);
        IEnumerable<ClientConsumerMainEntity> GetList(string queryJson);
        void SaveEntity(string keyValue, ClientConsumerMainEntity entity);
        ResClerkConsumerModel GetResClerkConsumerModel(string queryJson);
        List<ResClerkConsumerModel> GetResClerkConsumerList(string queryJson);
    }
}
