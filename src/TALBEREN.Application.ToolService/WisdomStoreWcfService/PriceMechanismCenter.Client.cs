using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 价格机制中心（门店客户服务用到的部分：材质）
    /// </summary>
    public partial class PriceMechanismCenter
    {
        /// <summary>
        /// 按ID取材质（加价类别）
        /// </summary>
        public List<ResBuyCategory> GetCommonV2PriceAddList(List<string> priceAddIds)
        {
            var ids = (priceAddIds ?? new List<string>()).Where(t => t.IsNotEmpty()).Select(t => t.ToUpper()).ToList();
            return new StoreCommonPriceAddBLL().GetList(null)
                .Where(t => t.PriceAddId != null && ids.Contains(t.PriceAddId.ToUpper()))
                .OrderBy(t => t.SortCode)
                .Select(t => new ResBuyCategory { BuyCategoryId = t.PriceAddId, BuyCategoryName = t.PriceAddName })
                .ToList();
        }
    }
}
