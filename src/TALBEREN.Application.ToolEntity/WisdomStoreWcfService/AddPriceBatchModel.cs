using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// AddPriceBatchModel
    /// </summary>
    public partial class AddPriceBatchModel
    {
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
