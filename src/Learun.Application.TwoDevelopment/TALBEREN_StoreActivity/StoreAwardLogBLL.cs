using System;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 中奖记录
    /// </summary>
    public partial class StoreAwardLogBLL : WisdomStoreBLL<AwardLogEntity>
    {
        /// <summary>
        /// 各奖项已抽中的次数
        /// </summary>
        public IEnumerable<ResActivityAwardsModel> GetAwardsDrawNums(string queryJson)
        {
            return GetList(queryJson).GroupBy(t => t.AwardsId).Select(g => new ResActivityAwardsModel { AwardsId = g.Key, DrawNums = g.Count() }).ToList();
        }
    }
}
