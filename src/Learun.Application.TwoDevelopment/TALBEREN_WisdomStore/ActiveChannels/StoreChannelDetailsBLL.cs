/*
 * Reads activity channel details. GetEntity returns one detail by key. GetEntitiesByQuery filters
 * undeleted details by channel, category and id lists from the query JSON. GetWcfList finds the
 * target channels from an explicit channel id or by channel code and owner. It then returns the
 * enabled, undeleted details of those channels, paged when pagination is given.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动频道详情
    /// </summary>
    public class StoreChannelDetailsBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取频道详情
        /// </summary>
        public ChannelDetailsEntity GetEntity(string keyValue)
        {
            // An empty key returns null without a query.
            if (keyValue.IsEmpty())
                return null;
            return BaseRepository().FindEntity<ChannelDetailsEntity>(keyValue);
        }

        /// <summary>
        /// 按条件获取频道详情
        /// </summary>
        /// <param name="queryJson">ChannelDetailIds、ActiveChannelId、ActiveChannelIds、DataCategory、CategoryId（频道分类）</param>
        public IEnumerable<ChannelDetailsEntity> GetEntitiesByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // The ChannelDetailIds and ActiveChannelIds keys are matched with In, and the query's
            // CategoryId key is compared against the ActiveCategoryId column.
            var expression = QueryJson.Where<ChannelDetailsEntity>(query, "ActiveChannelId", "DataCategory")
                .Equal(query, "CategoryId", "ActiveCategoryId")
                .In(query, "ChannelDetailIds", "ChannelDetailId")
                .In(query, "ActiveChannelIds", "ActiveChannelId")
                .And(t => t.DeleteMark != 1);
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 获取频道下的详情：按频道ID，或按频道编码取门店（CustomerId 为空时总部）的频道
        /// </summary>
        /// <param name="queryJson">ActiveChannelId、ChannelCode、CustomerId、ChannelDetailId</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResChannelDetailModel> GetWcfList(string queryJson, Pagination pagination)
        {
            IRepository db = BaseRepository();
            var query = QueryJson.Parse(queryJson);
            string activeChannelId = query.Value("ActiveChannelId");
            List<string> channelIds;
            // An explicit channel id skips the channel lookup, so ChannelCode and CustomerId are
            // then ignored.
            if (activeChannelId.IsNotEmpty())
            {
                channelIds = new List<string> { activeChannelId };
            }
            else
            {
                // ChannelCode and the owner rule applied to the CustomerId key select undeleted
                // channels. If no channel matches, channelIds is empty and so is the result.
                var channels = db.FindList(LinqExtensions.True<ActiveChannelsEntity>()
                    .Equal(query, "ChannelCode")
                    .Owner(query, "CustomerId", "CustomerId")
                    .And(t => t.DeleteMark != 1));
                channelIds = channels.Select(t => t.ActiveChannelId).ToList();
            }
            // Only details with an EnabledMark of exactly 1 are returned, unlike
            // GetEntitiesByQuery, which does not filter on EnabledMark.
            var expression = QueryJson.Where<ChannelDetailsEntity>(query, "ChannelDetailId")
                .And(t => channelIds.Contains(t.ActiveChannelId) && t.DeleteMark != 1 && t.EnabledMark == 1);
            // Null pagination returns every match without paging, and no SortCode ordering is
            // applied here.
            var list = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            return list.Select(t =>
            {
                var res = new ResChannelDetailModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
