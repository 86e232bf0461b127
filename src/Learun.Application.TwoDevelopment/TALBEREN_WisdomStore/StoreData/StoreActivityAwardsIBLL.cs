using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ActivityAwards
    /// </summary>
    public interface StoreActivityAwardsIBLL
    {
        /// <summary>
        /// 按 queryJson 取列表
        /// </summary>
        IEnumerable<ResActivityAwardsModel> GetEntitiesByQuery(string queryJson);
        /// <summary>
        /// 按主键取实体
        /// </summary>
        ActivityAwardsEntity GetEntity(string keyValue);
        /// <summary>
        /// 保存实体（主键为空时新增）
        /// </summary>
        void SaveModel(string keyValue, ActivityAwardsEntity entity);
    }
}
