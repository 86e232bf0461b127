using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 价格体系的加价品类
    /// </summary>
    public partial class BuyCategoryModel
    {
        /// <summary>
        /// 价格体系加价品类主键
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 加价品类ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 品类名称
        /// </summary>
        public string BuyCategoryName { get; set; }
        /// <summary>
        /// 大类（0素金 1钻石 3综合 4配套）
        /// </summary>
        public int CategoryId { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 金价名称展示（1展示）
        /// </summary>
        public int? PriceNameMark { get; set; }
        /// <summary>
        /// 不区分成色标识（1不区分）
        /// </summary>
        public int? GoldTypeIdMark { get; set; }
        /// <summary>
        /// 是否设置完整
        /// </summary>
        public bool IsCompleteSetup { get; set; }
        /// <summary>
        /// 库存数
        /// </summary>
        public int? Inventory { get; set; }
        /// <summary>
        /// 搜索参数
        /// </summary>
        public string SearchParam { get; set; }
        /// <summary>
        /// 跳转类型
        /// </summary>
        public int? JumpType { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        public int? DataType { get; set; }
    }
}
