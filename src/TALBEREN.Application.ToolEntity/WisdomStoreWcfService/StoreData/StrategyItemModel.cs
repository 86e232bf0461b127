using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// StrategyItemModel
    /// </summary>
    public class StrategyItemModel
    {
        /// <summary>
        /// ItemContent
        /// </summary>
        public string ItemContent { get; set; }
        /// <summary>
        /// ItemTitle
        /// </summary>
        public string ItemTitle { get; set; }
    }
}
