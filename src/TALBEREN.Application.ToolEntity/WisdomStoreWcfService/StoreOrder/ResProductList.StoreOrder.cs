using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品
    /// </summary>
    public partial class ResProductList
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryId { get; set; }
    }
}
