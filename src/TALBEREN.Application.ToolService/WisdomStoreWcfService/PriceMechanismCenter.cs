using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 价格体系中心
    /// </summary>
    public partial class PriceMechanismCenter
    {
        /// <summary>
        /// 客户可用的附加费（金料类别）列表：公共项与客户自有项
        /// </summary>
        /// <param name="customerId">门店客户ID</param>
        public List<CommonV2PriceAddModel> GetCommonV2PriceAddList(string customerId)
        {
            return new StoreCommonPriceAddBLL().GetList(new { CustomerId = customerId }.ToJson())
                .Select(t => new CommonV2PriceAddModel { BuyCategoryId = t.PriceAddId, BuyCategoryName = t.PriceAddName, PriceMechanismId = t.PriceMechanismId })
                .ToList();
        }
    }
}
