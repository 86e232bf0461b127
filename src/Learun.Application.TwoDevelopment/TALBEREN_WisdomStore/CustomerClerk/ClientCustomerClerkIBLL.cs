using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店顾问
    /// </summary>
    public interface ClientCustomerClerkIBLL
    {
        CustomerClerkEntity GetEntity(string keyValue);
        IEnumerable<CustomerClerkEntity> GetEntitiesByQuery(string queryJson);
        IEnumerable<ResCustomerClerkModel> GetWcfPageList(Pagination pagination, string queryJson);
        void SaveWcfEntity(string keyValue, CustomerClerkEntity entity);
        ResClerkStatisticalModel GetClerkStatisticalModel(string queryJson);
    }
}
