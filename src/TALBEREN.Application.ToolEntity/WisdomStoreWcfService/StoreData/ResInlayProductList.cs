using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResInlayProductList
    /// </summary>
    public partial class ResInlayProductList
    {
        /// <summary>
        /// SellPrice
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// CoverPicture
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// Four9ToThree9Mark
        /// </summary>
        public int Four9ToThree9Mark { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// GoldTypeName
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
        /// <summary>
        /// MaxGoldWeight
        /// </summary>
        public double MaxGoldWeight { get; set; }
        /// <summary>
        /// NoStockMark
        /// </summary>
        public int NoStockMark { get; set; }
        /// <summary>
        /// OrderCount
        /// </summary>
        public int OrderCount { get; set; }
        /// <summary>
        /// OrderCountMode
        /// </summary>
        public int OrderCountMode { get; set; }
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
        /// ProductIntId
        /// </summary>
        public int ProductIntId { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
        /// <summary>
        /// SpecialMark
        /// </summary>
        public int SpecialMark { get; set; }
        /// <summary>
        /// StockNums
        /// </summary>
        public int StockNums { get; set; }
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
    }
}
