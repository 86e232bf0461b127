/*
 * Lists account registration records from the WisdomStore database, filtered by the Mobile and
 * CheckMark keys of a query JSON string.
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
    /// 注册账号资料
    /// </summary>
    public class ClientAccountRegBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 获取注册资料列表
        /// </summary>
        /// <param name="queryJson">查询参数：Mobile、CheckMark</param>
        public IEnumerable<AccountRegEntity> GetList(string queryJson)
        {
            // Only the Mobile and CheckMark keys are given to QueryFilter.Build as filter fields.
            return BaseRepository().FindList(QueryFilter.Build<AccountRegEntity>(queryJson, "Mobile", "CheckMark"));
        }
    }
}
