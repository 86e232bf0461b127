using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户角色明细（门店开通状态）
    /// </summary>
    public class CustomerRoleDetailBLL : StoreQueryBLL<CustomerRoleDetailEntity>
    {

    }
}
