using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreAwardLog
    /// </summary>
    public class StoreAwardLogBLL : StoreQueryBLL<AwardLogEntity>
    {
        /// <summary>
        /// 各奖项已抽中次数
        /// </summary>
        public IEnumerable<ResActivityAwardsModel> GetAwardsDrawNums(string queryJson)
        {
            return GetList(queryJson).GroupBy(t => t.AwardsId).Select(g => new ResActivityAwardsModel { AwardsId = g.Key, DrawNums = g.Count() }).ToList();
        }
}
}
