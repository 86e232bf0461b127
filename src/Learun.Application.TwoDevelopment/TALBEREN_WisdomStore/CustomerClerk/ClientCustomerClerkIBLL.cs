using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店专属顾问
    /// </summary>
    public interface ClientCustomerClerkIBLL
    {
        /// <summary>
        /// 顾问列表（接口）
        /// </summary>
        IEnumerable<ResCustomerClerkModel> GetWcfPageList(Pagination pagination, string queryJson);
        /// <summary>
        /// 按主键取顾问
        /// </summary>
        ClientCustomerClerkEntity GetEntity(string keyValue);
        /// <summary>
        /// 按条件取门店的顾问
        /// </summary>
        IEnumerable<CustomerClerkEntity> GetEntitiesByQuery(string queryJson);
        /// <summary>
        /// 保存顾问
        /// </summary>
        void SaveWcfEntity(string keyValue, CustomerClerkEntity entity);
    }
}
