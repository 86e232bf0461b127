/*
 * Adds an unpaged statistics overload that forwards to the paged version with a null pagination.
 */
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreClientOrderEntryTocBLL
    {
        /// <summary>
        /// 订单统计（不分页）
        /// </summary>
        public ResOrderStatisticalModel GetOrderStatisticalModel(string queryJson)
        {
            return GetOrderStatisticalModel(queryJson, null);
        }
    }
}
