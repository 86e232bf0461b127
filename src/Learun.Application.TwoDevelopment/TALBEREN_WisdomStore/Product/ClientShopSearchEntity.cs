using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户商城搜索配置
    /// </summary>
    public partial class ClientShopSearchEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerShopSearchId { get; set; }
        /// <summary>
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 分类ID
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// 大类
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 最小克重
        /// </summary>
        public double? MinGoldWeight { get; set; }
        /// <summary>
        /// 最大克重
        /// </summary>
        public double? MaxGoldWeight { get; set; }
        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
