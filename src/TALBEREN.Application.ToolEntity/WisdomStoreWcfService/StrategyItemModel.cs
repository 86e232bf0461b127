using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动攻略条目
    /// </summary>
    public partial class StrategyItemModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string ItemTitle { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string ItemContent { get; set; }
    }
}
