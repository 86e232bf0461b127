using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductListConditionModel
    /// </summary>
    public partial class ResProductListConditionModel
    {
        /// <summary>
        /// WinProductListConditionItems
        /// </summary>
        public List<ProductListConditionModel> WinProductListConditionItems { get; set; }
    }
}
