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
    /// 活动奖品
    /// </summary>
    public partial class StoreActivityPrizeBLL : WisdomStoreBLL<ActivityPrizeEntity>
    {
        /// <summary>
        /// 活动奖品
        /// </summary>
        public new IEnumerable<ResActivityPrizeModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResActivityPrizeModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
