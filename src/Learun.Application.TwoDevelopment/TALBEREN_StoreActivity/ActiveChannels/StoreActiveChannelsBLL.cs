using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动频道
    /// </summary>
    public class StoreActiveChannelsBLL
    {
        /// <summary>
        /// 查询频道明细
        /// </summary>
        /// <param name="queryJson">ChannelCode、CustomerId、ChannelDetailId、ActiveDataId</param>
        public IEnumerable<ChannelDetailsEntity> GetChannelDetails(string queryJson)
        {
            return WisdomStoreRepository.Open().FindList(QueryFilter.Build<ChannelDetailsEntity>(queryJson, "ChannelCode", "CustomerId", "ChannelDetailId", "ActiveDataId"))
                .OrderBy(t => t.SortCode).ToList();
        }
    }
}
