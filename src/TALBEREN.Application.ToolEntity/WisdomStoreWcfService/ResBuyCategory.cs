using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 材质（加价类别）
    /// </summary>
    public class ResBuyCategory
    {
        /// <summary>
        /// 材质ID
        /// </summary>
        public string BuyCategoryId { get; set; }

        /// <summary>
        /// 材质名称
        /// </summary>
        public string BuyCategoryName { get; set; }
    }
}
