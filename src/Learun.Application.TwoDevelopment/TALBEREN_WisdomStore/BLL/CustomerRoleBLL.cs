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
    /// 客户权限
    /// </summary>
    public partial class CustomerRoleBLL : WisdomStoreBLL<CustomerRoleEntity>
    {
        /// <summary>
        /// 客户权限
        /// </summary>
        public IEnumerable<ResCustomerRoleModel> GetResCustomerRoles(string queryJson)
        {
            return GetList(queryJson).Select(t =>
            {
                var model = new ResCustomerRoleModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }
    }
}
