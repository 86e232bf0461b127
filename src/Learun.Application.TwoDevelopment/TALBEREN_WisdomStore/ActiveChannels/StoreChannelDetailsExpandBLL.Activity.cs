/*
 * Removes and bulk-inserts the extension rows kept per channel detail. Deleting by ChannelDetailId
 * drops a detail's custom settings so its defaults apply again. The insert path stamps keys and
 * dates on each row inside one repository transaction call.
 */
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动扩展表：按频道明细恢复默认与批量保存
    /// </summary>
    public partial class StoreChannelDetailsExpandBLL
    {
        /// <summary>
        /// 删除频道明细的扩展参数（恢复默认）
        /// </summary>
        public bool DeleteEntityByChannelDetailId(string channelDetailId)
        {
            // True only when at least one row matched the ChannelDetailId and was removed.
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
                    // Every row gets a fresh key here, so any key set by the caller is
                    // overwritten.
                    entity.ChannelDetailsExpandId = Guid.NewGuid().ToString();
                    // A null SpecialMainId is filled from ActiveDataId.
                    entity.SpecialMainId = entity.SpecialMainId ?? entity.ActiveDataId;
                    entity.CreateDate = DateTime.Now;
                    db.Insert(entity);
                }
            });
            // The result shows only whether the list had entries, not how many rows were written;
            // an empty list yields false.
            return entities.Count > 0;
        }
    }
}
