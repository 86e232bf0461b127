using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品筛选
    /// </summary>
    public partial class ProductSearch
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public List<string> ProductId { get; set; }

        /// <summary>
        /// 平台
        /// </summary>
        public int? Platform { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 四九转三九标识
        /// </summary>
        public int? Four9ToThree9Mark { get; set; }

        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }

        /// <summary>
        /// 品类
        /// </summary>
        public List<string> CategoryId { get; set; }

        /// <summary>
        /// 大类
        /// </summary>
        public List<string> ClassificationId { get; set; }

        /// <summary>
        /// 品类子项
        /// </summary>
        public List<string> CategoryItemId { get; set; }

        /// <summary>
        /// 成色
        /// </summary>
        public List<string> GoldTypeItemId { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public List<string> TagItemId { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// 商品标识
        /// </summary>
        public string GoodsMark { get; set; }

        /// <summary>
        /// 金重起
        /// </summary>
        public double GoldWeightStart { get; set; }

        /// <summary>
        /// 金重止
        /// </summary>
        public double GoldWeightEnd { get; set; }

        /// <summary>
        /// 尺寸起
        /// </summary>
        public string SizeStrStart { get; set; }

        /// <summary>
        /// 尺寸止
        /// </summary>
        public string SizeStrEnd { get; set; }
        /// <summary>
        /// CollectorId
        /// </summary>
        public string CollectorId { get; set; }
        /// <summary>
        /// ProductTopId
        /// </summary>
        public List<string> ProductTopId { get; set; }
        /// <summary>
        /// GoodsNos
        /// </summary>
        public List<string> GoodsNos { get; set; }
        /// <summary>
        /// ProductIntId
        /// </summary>
        public string ProductIntId { get; set; }
        /// <summary>
        /// NotProductId
        /// </summary>
        public List<string> NotProductId { get; set; }
        /// <summary>
        /// PriceMechanismIds
        /// </summary>
        public List<string> PriceMechanismIds { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public List<string> PriceAddId { get; set; }
        /// <summary>
        /// CustomerSpecialMainId
        /// </summary>
        public List<string> CustomerSpecialMainId { get; set; }
        /// <summary>
        /// SpecialTypeId
        /// </summary>
        public List<string> SpecialTypeId { get; set; }
        /// <summary>
        /// HideKeys
        /// </summary>
        public List<string> HideKeys { get; set; }
    }
}
