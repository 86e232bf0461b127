using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动账户
    /// </summary>
    public partial interface StoreActiveAccountIBLL
    {
        /// <summary>
        /// 查询活动账户
        /// </summary>
        /// <param name="queryJson">CustomerId、VisitId、AccountId</param>
        IEnumerable<ResActiveAccountModel> GetEntitiesByQuery(string queryJson);
        /// <summary>
        /// 保存活动账户（主键为空新增）
        /// </summary>
        void SaveModel(string keyValue, ActiveAccountEntity entity);
    }
}
