/*
 * Fetches a single customer app extension row from the WisdomStore database that matches a
 * condition supplied by the caller.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 客户扩展应用
    /// </summary>
    public class ClientCustomerAPPExpandBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 按条件获取扩展应用
        /// </summary>
        public CustomerAPPExpandEntity GetEntityByField(Expression<Func<CustomerAPPExpandEntity, bool>> condition)
        {
            // The condition is passed to the repository unchanged, so the caller decides what
            // counts as a match. A new repository is opened for each call.
            return BaseRepository().FindEntity(condition);
        }
    }
}
