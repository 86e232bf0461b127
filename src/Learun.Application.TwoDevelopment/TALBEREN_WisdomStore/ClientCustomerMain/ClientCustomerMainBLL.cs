/*
 * Lists store customers, building the filter with QueryFilter.Build from the query JSON limited to
 * the CustomerId, EnCode and AppMark keys.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户（企业账号）
    /// </summary>
    public partial class ClientCustomerMainBLL
    {
        /// <summary>
        /// Opens a new repository on each call.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 获取客户列表
        /// </summary>
        /// <param name="queryJson">查询参数：CustomerId、EnCode、AppMark</param>
        public IEnumerable<ClientCustomerMain> GetList(string queryJson)
        {
            return BaseRepository().FindList(QueryFilter.Build<ClientCustomerMain>(queryJson, "CustomerId", "EnCode", "AppMark"));
        }
    }
}
