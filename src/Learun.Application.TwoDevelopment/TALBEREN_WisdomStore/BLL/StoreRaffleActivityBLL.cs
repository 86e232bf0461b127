using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 抽奖活动
    /// </summary>
    public partial class StoreRaffleActivityBLL : WisdomStoreBLL<RaffleActivityEntity>
    {
        /// <summary>
        /// 抽奖活动
        /// </summary>
        public new IEnumerable<ResRaffleActivityModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResRaffleActivityModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 抽奖活动
        /// </summary>
        public new ResRaffleActivityModel GetEntity(string keyValue)
        {
            var entity = base.GetEntity(keyValue);
            if (entity == null)
                return null;
            var model = new ResRaffleActivityModel();
            CommonMethod.Mapper(entity, ref model);
            return model;
        }

    }
}
