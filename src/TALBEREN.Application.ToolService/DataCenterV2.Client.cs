/*
 * Store-side entry points for business hours and group membership. SetBusinessHours stores the raw
 * start and end strings through StoreBusinessHoursBLL. GetBusinessHours reads them back into
 * BusinessHoursOutput, whose IsBusinessHours then interprets them. GetGroupConfigUser passes its
 * question to StoreGroupConfigBLL.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心V2：营业时间、集团定制（客户服务所用部分）
    /// </summary>
    public partial class DataCenterV2
    {
        /// <summary>
        /// 设置门店营业时间
        /// </summary>
        public bool SetBusinessHours(SetBusinessHoursInput input, string customerId)
        {
            new StoreBusinessHoursBLL().SaveEntity(customerId, input.StartTime, input.EndTime);
            // Returns true whenever SaveEntity returns; a failed save can only show up as an
            // exception.
            return true;
        }

        /// <summary>
        /// 获取门店营业时间（未设置时开始、结束时间为空：全天营业）
        /// </summary>
        public BusinessHoursOutput GetBusinessHours(string customerId)
        {
            var entity = new StoreBusinessHoursBLL().GetEntity(customerId);
            if (entity == null)
                return new BusinessHoursOutput();
            return new BusinessHoursOutput { StartTime = entity.StartTime, EndTime = entity.EndTime };
        }

        /// <summary>
        /// 门店是否集团定制用户（品牌定制等）
        /// </summary>
        public bool GetGroupConfigUser(string customerId)
        {
            return new StoreGroupConfigBLL().IsGroupUser(customerId);
        }
    }
}
