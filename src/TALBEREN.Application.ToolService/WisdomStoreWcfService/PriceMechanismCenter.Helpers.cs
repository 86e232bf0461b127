using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class PriceMechanismCenter
    {
        /// <summary>
        /// 按加价品类ID（不分大小写）取系统加价品类
        /// </summary>
        /// <param name="buyCategoryIds">加价品类ID</param>
        public List<CommonV2PriceAddEntity> GetCommonV2PriceAddList(List<string> buyCategoryIds)
        {
            var ids = new HashSet<string>((buyCategoryIds ?? new List<string>()).Select(t => t.Trim()), StringComparer.OrdinalIgnoreCase);
            return GetCommonV2PriceAddList().Where(t => t.BuyCategoryId != null && ids.Contains(t.BuyCategoryId)).ToList();
        }
    }
}
