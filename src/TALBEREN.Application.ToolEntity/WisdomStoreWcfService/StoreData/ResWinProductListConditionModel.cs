using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品列表条件（外部结构）
    /// </summary>
    public class ResWinProductListConditionModel
    {
        /// <summary>
        /// 条件分组
        /// </summary>
        public List<ResWinConditionGroup> Conditions { get; set; }
        /// <summary>
        /// 产品数
        /// </summary>
        public int ProductNums { get; set; }
    }
}
