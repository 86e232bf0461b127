using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ActiveAccount
    /// </summary>
    public interface StoreActiveAccountIBLL
    {
        /// <summary>
        /// 按 queryJson 取列表
        /// </summary>
        IEnumerable<ResActiveAccountModel> GetEntitiesByQuery(string queryJson);
        /// <summary>
        /// 按主键取实体
        /// </summary>
        ActiveAccountEntity GetEntity(string keyValue);
        /// <summary>
        /// 保存实体（主键为空时新增）
        /// </summary>
        void SaveModel(string keyValue, ActiveAccountEntity entity);
    }
}
