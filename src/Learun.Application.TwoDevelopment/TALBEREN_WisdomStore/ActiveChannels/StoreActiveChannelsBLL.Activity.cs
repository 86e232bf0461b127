/*
 * Finds channel details in two steps. It first collects the ids of undeleted channels that match
 * an optional channel code and store. It then returns the undeleted details in those channels,
 * optionally narrowed by detail id and linked data id, sorted by SortCode.
 */
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动频道：按频道编码、门店取频道明细（活动服务）
    /// </summary>
    public partial class StoreActiveChannelsBLL
    {
        /// <summary>
        /// 频道明细：属于门店（CustomerId）的频道（ChannelCode）下的明细
        /// </summary>
        /// <param name="queryJson">ChannelCode、CustomerId、ChannelDetailId、ActiveDataId（明细的活动）</param>
        public IEnumerable<ChannelDetailsEntity> GetChannelDetails(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string channelCode = query.Text("ChannelCode");
            string customerId = query.Text("CustomerId");
            string detailId = query.Text("ChannelDetailId");
            string dataId = query.Text("ActiveDataId");
            IRepository db = WisdomStoreRepository.Open();
            // A missing key leaves its condition open, so a query with no ChannelCode or
            // CustomerId includes every undeleted channel. The ids are collected into a set for
            // the Contains test below.
            var channelIds = new HashSet<string>(db.FindList<ActiveChannelsEntity>(t =>
                t.DeleteMark != 1
                && (channelCode == null || t.ChannelCode == channelCode)
                && (customerId == null || t.CustomerId == customerId)).Select(t => t.ActiveChannelId));
            // When no channel matches, the set is empty and no details are returned.
            return db.FindList<ChannelDetailsEntity>(t =>
                t.DeleteMark != 1 && channelIds.Contains(t.ActiveChannelId)
                && (detailId == null || t.ChannelDetailId == detailId)
                && (dataId == null || t.DataId == dataId)).OrderBy(t => t.SortCode).ToList();
        }
    }
}
