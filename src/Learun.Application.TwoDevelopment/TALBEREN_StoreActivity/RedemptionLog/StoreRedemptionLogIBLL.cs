using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 兑奖记录
    /// </summary>
    public interface StoreRedemptionLogIBLL
    {
        /// <summary>
        /// 查询兑奖记录（含中奖人与奖品状态）
        /// </summary>
        /// <param name="queryJson">CustomerId、ActivityId、AccountId、RedemptionLogId、RedemptionNo、CustomerClerkId、EnabledMark（1只取有效）、ProcessMark、PrizeStatus（0待兑换 1已兑换 2已过期）</param>
        IEnumerable<ResCustomerRedemptionModel> GetResCustomerRedemptionList(string queryJson, Pagination pagination = null);
        /// <summary>
        /// 查询兑奖记录
        /// </summary>
        IEnumerable<ResCustomerRedemptionModel> GetEntitiesByQuery(string queryJson);
        /// <summary>
        /// 查询兑奖记录实体
        /// </summary>
        IEnumerable<RedemptionLogEntity> GetPageList(Pagination pagination, string queryJson);
        /// <summary>
        /// 保存兑奖记录
        /// </summary>
        void SaveEntity(string keyValue, RedemptionLogEntity entity);
    }
}
