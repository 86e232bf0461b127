using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 品类子集请求
    /// </summary>
    public partial class CategorySubsetInput
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 加价品类ID
        /// </summary>
        public string PriceAddId { get; set; }
    }
}
