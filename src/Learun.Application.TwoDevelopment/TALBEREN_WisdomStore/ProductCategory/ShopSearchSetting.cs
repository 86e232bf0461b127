using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店搜索（分类开放、金价展示）设置（门店设置表 TJ_WisdomStore_ClientShopSearch 的一行）
    /// </summary>
    public partial class ShopSearchSetting
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string ShopSearchSettingId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 设置类别（3 为首页分类）
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 大类ID
        /// </summary>
        public string ClassificationId { get; set; }

        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 开放标识（1 开放）
        /// </summary>
        public int? PriceAddMark { get; set; }

        /// <summary>
        /// 附加费ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 金价展示（1）
        /// </summary>
        public int? GoldPriceMark { get; set; }
    }
}
