using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 价格机制区间
    /// </summary>
    public partial class PriceMechanismIntervalModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string ClientAddPriceFeeId { get; set; }
        /// <summary>
        /// 成色金价设置主键
        /// </summary>
        public string ClientAddPriceGoldId { get; set; }
        /// <summary>
        /// 区间类别（1精品工费 2件工费倍率 3售价倍率）
        /// </summary>
        public int? FeeCategoryId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Nickname { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
    }
}
