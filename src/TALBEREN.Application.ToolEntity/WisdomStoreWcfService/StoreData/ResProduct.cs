using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProduct
    /// </summary>
    public partial class ResProduct
    {
        /// <summary>
        /// FlashSale
        /// </summary>
        public FlashSaleInfo FlashSale { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// IsCollect
        /// </summary>
        public int IsCollect { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
        /// <summary>
        /// MaxGoldWeight
        /// </summary>
        public double MaxGoldWeight { get; set; }
        /// <summary>
        /// MinSaleOtherFeePrice
        /// </summary>
        public double MinSaleOtherFeePrice { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// ScmEnCode
        /// </summary>
        public string ScmEnCode { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public string SellPrice { get; set; }
        /// <summary>
        /// TipsHtml
        /// </summary>
        public string TipsHtml { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// CategoryItemId
        /// </summary>
        public string CategoryItemId { get; set; }
        /// <summary>
        /// Content
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// CoverPicture
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public string CreateDate { get; set; }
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
        /// GoldTypeItemName
        /// </summary>
        public string GoldTypeItemName { get; set; }
        /// <summary>
        /// GoldTypeName
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// InternalGoodsNo
        /// </summary>
        public string InternalGoodsNo { get; set; }
        /// <summary>
        /// MinSaleFeePrice
        /// </summary>
        public double MinSaleFeePrice { get; set; }
        /// <summary>
        /// ModifyDate
        /// </summary>
        public string ModifyDate { get; set; }
        /// <summary>
        /// NoStockMark
        /// </summary>
        public int NoStockMark { get; set; }
        /// <summary>
        /// OrderCount
        /// </summary>
        public int OrderCount { get; set; }
        /// <summary>
        /// Pictures
        /// </summary>
        public List<PlusPictures> Pictures { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// PriceMechanismMark
        /// </summary>
        public int PriceMechanismMark { get; set; }
        /// <summary>
        /// PriceMechanismType
        /// </summary>
        public int PriceMechanismType { get; set; }
        /// <summary>
        /// ProcessFeeName
        /// </summary>
        public string ProcessFeeName { get; set; }
        /// <summary>
        /// ProductIntId
        /// </summary>
        public int ProductIntId { get; set; }
        /// <summary>
        /// SpecialMark
        /// </summary>
        public int SpecialMark { get; set; }
        /// <summary>
        /// StockQuantity
        /// </summary>
        public int StockQuantity { get; set; }
        /// <summary>
        /// StockShowModel
        /// </summary>
        public int StockShowModel { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public List<NormalTag> Tags { get; set; }
        /// <summary>
        /// TagsStr
        /// </summary>
        public string TagsStr { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// VideoUrl
        /// </summary>
        public string VideoUrl { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int EnabledMark { get; set; }
        /// <summary>
        /// UnitName
        /// </summary>
        public string UnitName { get; set; }
    }
}
