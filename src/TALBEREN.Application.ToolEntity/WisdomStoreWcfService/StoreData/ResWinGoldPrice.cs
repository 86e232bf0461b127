using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ERP 金价
    /// </summary>
    public class ResWinGoldPrice
    {
        /// <summary>
        /// 金料名称
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public double Price { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string DateTime { get; set; }
    }
}
