using Learun.DataBase.Repository;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户功能权限
    /// </summary>
    public partial class CustomerRoleBLL : WisdomStoreBLL<CustomerRoleEntity>
    {
        /// <summary>
        /// 获取客户功能权限
        /// </summary>
        /// <param name="queryJson">查询参数：CustomerId、ChannelId</param>
        public IEnumerable<CustomerRoleEntity> GetResCustomerRoles(string queryJson)
        {
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList(QueryFilter.Build<CustomerRoleEntity>(queryJson, "CustomerId", "ChannelId"));
        }
    }
}
