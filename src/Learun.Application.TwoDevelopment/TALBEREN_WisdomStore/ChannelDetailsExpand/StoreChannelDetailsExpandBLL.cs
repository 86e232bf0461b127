using Learun.Application.TwoDevelopment.TALBEREN_StoreActivity;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动扩展表
    /// </summary>
    public class StoreChannelDetailsExpandBLL
    {
        /// <summary>
        /// 查询活动扩展参数
        /// </summary>
        /// <param name="queryJson">customerId（频道明细所属门店）、activeDataId/SpecialMainId、ChannelDetailId</param>
        public IEnumerable<ChannelDetailsExpandEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Text("customerId");
            string activeDataId = query.Text("activeDataId", "SpecialMainId");
            string detailId = query.Text("ChannelDetailId");
            var db = WisdomStoreRepository.Open();
            var list = db.FindList<ChannelDetailsExpandEntity>(t =>
                (activeDataId == null || t.ActiveDataId == activeDataId)
                && (detailId == null || t.ChannelDetailId == detailId));
            if (customerId != null)
            {
                var detailIds = new HashSet<string>(new StoreActiveChannelsBLL().GetChannelDetails(new { CustomerId = customerId }.ToJson()).Select(t => t.ChannelDetailId));
                list = list.Where(t => detailIds.Contains(t.ChannelDetailId));
            }
            return list.ToList();
        }

        /// <summary>
        /// 删除频道明细的扩展参数（恢复默认）
        /// </summary>
        public bool DeleteEntityByChannelDetailId(string channelDetailId)
        {
            return WisdomStoreRepository.Open().Delete<ChannelDetailsExpandEntity>(t => t.ChannelDetailId == channelDetailId) > 0;
        }

        /// <summary>
        /// 批量新增扩展参数
        /// </summary>
        public bool InsertEntity(List<ChannelDetailsExpandEntity> entities)
        {
            WisdomStoreRepository.InTrans(db =>
            {
                foreach (var entity in entities)
                {
                    entity.ExpandId = Guid.NewGuid().ToString();
                    entity.CreateDate = DateTime.Now;
                    db.Insert(entity);
                }
            });
            return entities.Count > 0;
        }
    }
}
