using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动奖项
    /// </summary>
    public partial interface StoreActivityAwardsIBLL
    {
        /// <summary>
        /// 查询奖项（按排序）
        /// </summary>
        /// <param name="queryJson">ActivityId、AwardId、PrizeId、CustomerId（活动所属）、OnLineMark（活动上线）</param>
        IEnumerable<ResActivityAwardsModel> GetEntitiesByQuery(string queryJson);
        /// <summary>
        /// 分页查询奖项
        /// </summary>
        IEnumerable<ResActivityAwardsModel> GetPageList(Pagination pagination, string queryJson);
        /// <summary>
        /// 保存奖项（主键为空新增）
        /// </summary>
        void SaveEntity(string keyValue, ActivityAwardsEntity entity);
    }
}
