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
        /// CategoryId
        /// </summary>
        public List<string> CategoryId { get; set; }
        /// <summary>
        /// CategoryItemId
        /// </summary>
        public List<string> CategoryItemId { get; set; }
        /// <summary>
        /// ClassificationId
        /// </summary>
        public List<string> ClassificationId { get; set; }
        /// <summary>
        /// CollectorId
        /// </summary>
        public string CollectorId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// CustomerSpecialMainId
        /// </summary>
        public List<string> CustomerSpecialMainId { get; set; }
        /// <summary>
        /// Four9ToThree9Mark
        /// </summary>
        public int? Four9ToThree9Mark { get; set; }
        /// <summary>
        /// GoldTypeItemId
        /// </summary>
        public List<string> GoldTypeItemId { get; set; }
        /// <summary>
        /// GoldWeightEnd
        /// </summary>
        public double? GoldWeightEnd { get; set; }
        /// <summary>
        /// GoldWeightStart
        /// </summary>
        public double? GoldWeightStart { get; set; }
        /// <summary>
        /// GoodsMark
        /// </summary>
        public string GoodsMark { get; set; }
        /// <summary>
        /// GoodsNos
        /// </summary>
        public List<string> GoodsNos { get; set; }
        /// <summary>
        /// HideKeys
        /// </summary>
        public List<string> HideKeys { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// NotProductId
        /// </summary>
        public List<string> NotProductId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public List<string> PriceAddId { get; set; }
        /// <summary>
        /// PriceMechanismIds
        /// </summary>
        public List<string> PriceMechanismIds { get; set; }
        /// <summary>
        /// ProductIntId
        /// </summary>
        public string ProductIntId { get; set; }
        /// <summary>
        /// ProductTopId
        /// </summary>
        public List<string> ProductTopId { get; set; }
        /// <summary>
        /// SearchString
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// SizeStrEnd
        /// </summary>
        public string SizeStrEnd { get; set; }
        /// <summary>
        /// SizeStrStart
        /// </summary>
        public string SizeStrStart { get; set; }
        /// <summary>
        /// SpecialTypeId
        /// </summary>
        public List<string> SpecialTypeId { get; set; }
        /// <summary>
        /// StoneWeights
        /// </summary>
        public List<decimal> StoneWeights { get; set; }
        /// <summary>
        /// TagItemId
        /// </summary>
        public List<string> TagItemId { get; set; }

        /// <summary>
        /// 专题ID
        /// </summary>
        public string SpecialMainId { get; set; }

        /// <summary>
        /// 最小库存
        /// </summary>
        public int? MinStockQuantity { get; set; }




    }
}
