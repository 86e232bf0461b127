using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动任务
    /// </summary>
    public partial interface StoreActivityTaskIBLL
    {
        /// <summary>
        /// 查询任务
        /// </summary>
        /// <param name="queryJson">ActivityId、TaskId、TaskNo、CustomerId（活动所属）、EnabledMark（1只取有效）、SystemMark/sysMark（1系统任务 0门店任务）</param>
        IEnumerable<ResActivityTaskModel> GetEntitiesByQuery(string queryJson);
        /// <summary>
        /// 保存任务（主键为空新增）
        /// </summary>
        void SaveEntity(string keyValue, ActivityTaskEntity entity);
    }
}
