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
    /// 活动任务
    /// </summary>
    public partial class StoreActivityTaskBLL : WisdomStoreBLL<ActivityTaskEntity>, StoreActivityTaskIBLL
    {
        /// <summary>
        /// 活动任务
        /// </summary>
        public new IEnumerable<ResActivityTaskModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResActivityTaskModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
