using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 金价设置品类分组
    /// </summary>
    public partial class ProductCategorysOutput
    {
        /// <summary>
        /// 大类（0素金 1钻石 3综合 4配套）
        /// </summary>
        public int CategoryId { get; set; }
        /// <summary>
        /// 大类名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 品类
        /// </summary>
        public List<BuyCategoryModel> BuyCategoryList { get; set; }
        /// <summary>
        /// 固定品类（摆件、礼品）
        /// </summary>
        public List<BuyCategoryModel> FixedList { get; set; }
        /// <summary>
        /// 库存数
        /// </summary>
        public int? Inventory { get; set; }
        /// <summary>
        /// 搜索参数
        /// </summary>
        public string SearchParam { get; set; }
    }
}
