using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户可购金料类别
    /// </summary>
    public partial class CommonV2PriceAddModel
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        public string BuyCategoryId { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string BuyCategoryName { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }
    }
}
