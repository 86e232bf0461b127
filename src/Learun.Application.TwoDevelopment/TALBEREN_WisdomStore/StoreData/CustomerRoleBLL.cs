using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerRoleBLL
    /// </summary>
    public class CustomerRoleBLL : StoreQueryBLL<CustomerRoleEntity>
    {
            /// <summary>
        /// 客户角色
        /// </summary>
        public IEnumerable<CustomerRoleEntity> GetResCustomerRoles(string queryJson)
        {
            return GetList(queryJson);
        }
}
}
