using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// StrategyItemModel
    /// </summary>
    public partial class StrategyItemModel
    {
        /// <summary>
        /// ItemTitle
        /// </summary>
        public string ItemTitle { get; set; }
        /// <summary>
        /// ItemContent
        /// </summary>
        public string ItemContent { get; set; }
    }
}
