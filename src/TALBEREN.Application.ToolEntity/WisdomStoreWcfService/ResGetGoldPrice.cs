using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 金价
    /// </summary>
    public partial class ResGetGoldPrice
    {
        /// <summary>
        /// 金价名称
        /// </summary>
        public string GoldName { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string DateTime { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int SortCode { get; set; }
    }
}
