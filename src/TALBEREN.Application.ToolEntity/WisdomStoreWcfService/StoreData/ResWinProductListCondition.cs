using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品列表条件
    /// </summary>
    public class ResWinProductListCondition
    {
        /// <summary>
        /// 品类
        /// </summary>
        public List<ResWinConditionItem> CategoryList { get; set; }
        /// <summary>
        /// 金料
        /// </summary>
        public List<ResWinConditionItem> GoldTypeList { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public List<ResWinConditionItem> TagList { get; set; }
        /// <summary>
        /// 产品数
        /// </summary>
        public int ProductNums { get; set; }
    }
}
