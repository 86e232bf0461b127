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
            var query = QueryJson.Parse(queryJson);
            string channelCode = query.Text("ChannelCode");
            string customerId = query.Text("CustomerId");
            string detailId = query.Text("ChannelDetailId");
            string activeDataId = query.Text("ActiveDataId");
            return StoreActivityDb.Repository().FindList<ChannelDetailsEntity>(t =>
                (channelCode == null || t.ChannelCode == channelCode)
                && (customerId == null || t.CustomerId == customerId)
                && (detailId == null || t.ChannelDetailId == detailId)
                && (activeDataId == null || t.ActiveDataId == activeDataId)).OrderBy(t => t.SortCode).ToList();
        }
    }
}
