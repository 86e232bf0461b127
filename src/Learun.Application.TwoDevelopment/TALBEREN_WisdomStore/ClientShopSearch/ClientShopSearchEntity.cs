using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户成色展示设置
    /// </summary>
    [Table("TJ_WisdomStore_ClientShopSearch")]
    public partial class ClientShopSearchEntity
    {
        #region 实体成员
        /// <summary>
        /// 设置ID
        /// </summary>
        [Key]
        public string ShopSearchId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 展示成色名
        /// </summary>
        public int? PriceAddMark { get; set; }
        /// <summary>
        /// 展示克重
        /// </summary>
        public int? GoldWeightMark { get; set; }
        /// <summary>
        /// 克重区间（Json）
        /// </summary>
        public string GoldWeightJson { get; set; }
        /// <summary>
        /// 展示工费
        /// </summary>
        public int? FeePriceMark { get; set; }
        /// <summary>
        /// 门店克重
        /// </summary>
        public int? GoldWeightShopMark { get; set; }
        /// <summary>
        /// 展示金价
        /// </summary>
        public int? GoldPriceMark { get; set; }
        #endregion
    }
}
