using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 奖品池
    /// </summary>
    public interface StoreActivityPrizeIBLL
    {
        /// <summary>
        /// 查询奖品
        /// </summary>
        /// <param name="queryJson">PrizeId、PrizeIds（逗号分隔）、CustomerId、PrizeType、EnabledMark（1只取有效）、Keyword</param>
        IEnumerable<ResActivityPrizeModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null);
        /// <summary>
        /// 查询奖品实体
        /// </summary>
        IEnumerable<ActivityPrizeEntity> GetList(string queryJson);
        /// <summary>
        /// 保存奖品（主键为空新增）
        /// </summary>
        void SaveEntity(string keyValue, ActivityPrizeEntity entity);
        /// <summary>
        /// 批量保存奖品
        /// </summary>
        void SaveModels(List<ActivityPrizeEntity> entities);
    }
}
