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
    /// 活动奖项
    /// </summary>
    public partial class StoreActivityAwardsBLL : WisdomStoreBLL<ActivityAwardsEntity>, StoreActivityAwardsIBLL
    {
        /// <summary>
        /// 活动奖项
        /// </summary>
        public new IEnumerable<ResActivityAwardsModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResActivityAwardsModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
