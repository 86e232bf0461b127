using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 机构管理员账号
    /// </summary>
    public partial interface ClientCustomerAdminMainIBLL
    {
        /// <summary>
        /// 按条件取一个管理员账号
        /// </summary>
        CustomerAdminMainEntity GetEntityByQuery(string queryJson);
        /// <summary>
        /// 保存管理员账号（主键为空新增）
        /// </summary>
        void SaveEntity(string keyValue, CustomerAdminMainEntity entity);
        /// <summary>
        /// 管理员下各门店的商城订单统计
        /// </summary>
        IEnumerable<ResCustomerModel> GetStatisticOrderList(ReqPlusOrderList data, Pagination pagination);
    }
}
