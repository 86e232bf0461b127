using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 价格机制
    /// </summary>
    public partial class AllPriceMechanismList
    {
        /// <summary>
        /// 组合克重阈值
        /// </summary>
        public decimal? GroupGoldWeight { get; set; }
        /// <summary>
        /// 克重展示标识：0 不展示
        /// </summary>
        public int? GoldWeightShopMark { get; set; }
    }
}
