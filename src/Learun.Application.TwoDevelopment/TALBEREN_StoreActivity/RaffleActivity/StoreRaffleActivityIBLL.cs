using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 抽奖活动
    /// </summary>
    public interface StoreRaffleActivityIBLL
    {
        /// <summary>
        /// 查询活动
        /// </summary>
        /// <param name="queryJson">ActivityId、CustomerId、EnabledMark（1只取有效）、OnLineMark、Keyword（活动没有系统标志，SystemMark 不作条件）</param>
        IEnumerable<ResRaffleActivityModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null);
        /// <summary>
        /// 查询活动实体
        /// </summary>
        IEnumerable<RaffleActivityEntity> GetList(string queryJson);
        /// <summary>
        /// 获取活动实体
        /// </summary>
        RaffleActivityEntity GetEntity(string keyValue);
        /// <summary>
        /// 保存活动及任务（主键为空新增）
        /// </summary>
        void SaveModel(string keyValue, ResRaffleActivityEntity entity);
    }
}
