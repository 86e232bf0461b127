/*
 * Reads the store-customized channel detail settings, combining three optional filters parsed from
 * the query JSON. A store filter also fetches that store's channel detail IDs from the
 * active-channels logic, so rows tied to those details match even when they are recorded under
 * another CustomerId.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 频道详情的门店自定义设置
    /// </summary>
    public partial class StoreChannelDetailsExpandBLL
    {
        /// <summary>
        /// 获取设置
        /// </summary>
        /// <param name="queryJson">CustomerId（设置所属门店，或频道明细所属门店）、SpecialMainId/activeDataId（活动）、ChannelDetailId</param>
        public IEnumerable<ChannelDetailsExpandEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Text("CustomerId");
            string specialMainId = query.Text("SpecialMainId", "activeDataId");
            string detailId = query.Text("ChannelDetailId");
            // Built only when CustomerId is given; otherwise the null set is never touched,
            // because the customerId == null test short-circuits first.
            HashSet<string> detailIds = customerId == null ? null
                : new HashSet<string>(new StoreActiveChannelsBLL().GetChannelDetails(new { CustomerId = customerId }.ToJson()).Select(t => t.ChannelDetailId));
            // A row passes the store filter if it belongs to the store directly or hangs off one
            // of the store's channel details. The activity ID may match either SpecialMainId or
            // ActiveDataId, so rows saved with only ActiveDataId still count.
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ChannelDetailsExpandEntity>(t =>
                t.DeleteMark != 1
                && (customerId == null || t.CustomerId == customerId || detailIds.Contains(t.ChannelDetailId))
                && (specialMainId == null || t.SpecialMainId == specialMainId || t.ActiveDataId == specialMainId)
                && (detailId == null || t.ChannelDetailId == detailId)).ToList();
        }
    }
}
