using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品列表项
    /// </summary>
    public partial class ResProductList : ProductModel
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 克重
        /// </summary>
        public double? GoldWeight { get; set; }

        /// <summary>
        /// 销售价
        /// </summary>
        public double SellPrice { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// AddFeeStr
        /// </summary>
        public string AddFeeStr { get; set; }
        /// <summary>
        /// CategoryItemId
        /// </summary>
        public string CategoryItemId { get; set; }
        /// <summary>
        /// CssStyle
        /// </summary>
        public int CssStyle { get; set; }
        /// <summary>
        /// FeeStr
        /// </summary>
        public string FeeStr { get; set; }
        /// <summary>
        /// Four9ToThree9Mark
        /// </summary>
        public int Four9ToThree9Mark { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double GoldPrice { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// Score
        /// </summary>
        public string Score { get; set; }
        /// <summary>
        /// SpecialMark
        /// </summary>
        public int SpecialMark { get; set; }
        /// StockShowModel
        /// </summary>
        public int StockShowModel { get; set; }
        /// <summary>
        /// MaxGoldWeight
        /// </summary>
        public double MaxGoldWeight { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// TagsStr
        /// </summary>
        public string TagsStr { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public List<NormalTag> Tags { get; set; }
        /// <summary>
        /// NoStockMark
        /// </summary>
        public int NoStockMark { get; set; }
        /// <summary>
        /// OrderCount
        /// </summary>
        public int OrderCount { get; set; }
        /// <summary>
        /// ProductIntId
        /// </summary>
        public int ProductIntId { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// PriceMechanismMark
        /// </summary>
        public int PriceMechanismMark { get; set; }
        /// <summary>
        /// PriceMechanismType
        /// </summary>
        public int PriceMechanismType { get; set; }
        /// <summary>
        /// MaxCostPrice
        /// </summary>
        public double MaxCostPrice { get; set; }
        /// <summary>
        /// MaxSellPeice
        /// </summary>
        public double MaxSellPeice { get; set; }
        /// <summary>
        /// ProductFixedPriceMark
        /// </summary>
        public int? ProductFixedPriceMark { get; set; }
        /// <summary>
        /// StockQuantity
        /// </summary>
        public int StockQuantity { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// GoldTypeName
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// 材质
        /// </summary>
        public string MaterialId { get; set; }
    }
}
