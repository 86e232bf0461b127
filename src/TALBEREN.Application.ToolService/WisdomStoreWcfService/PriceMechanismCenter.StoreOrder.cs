/*
 * Narrows the enabled system price-add categories to a given ID list, matching IDs
 * case-insensitively.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class PriceMechanismCenter
    {
        /// <summary>
        /// 指定的系统加价品类
        /// </summary>
        /// <param name="buyCategoryIds">加价品类ID</param>
        public List<CommonV2PriceAddEntity> GetCommonV2PriceAddList(List<string> buyCategoryIds)
        {
            // Keeps the SortCode order of the parameterless overload. A null buyCategoryIds makes
            // Any throw.
            return GetCommonV2PriceAddList().Where(t => buyCategoryIds.Any(id => string.Equals(id, t.BuyCategoryId, System.StringComparison.OrdinalIgnoreCase))).ToList();
        }
    }
}
