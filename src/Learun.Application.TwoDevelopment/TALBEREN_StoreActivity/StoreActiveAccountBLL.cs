using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动访问账号
    /// </summary>
    public partial class StoreActiveAccountBLL : WisdomStoreBLL<ActiveAccountEntity>, StoreActiveAccountIBLL
    {
        /// <summary>
        /// 活动访问账号
        /// </summary>
        public new IEnumerable<ResActiveAccountModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResActiveAccountModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
