using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户管理员账户
    /// </summary>
    public class ClientCustomerAdminMainBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 按条件获取管理员账户
        /// </summary>
        /// <param name="queryJson">查询参数：CustomerAdminMainId、CustomerId</param>
        public CustomerAdminMainEntity GetEntityByQuery(string queryJson)
        {
            return BaseRepository().FindList(QueryFilter.Build<CustomerAdminMainEntity>(queryJson, "CustomerAdminMainId", "CustomerId")).FirstOrDefault();
        }
    }
}
