using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResInlayProductList
    /// </summary>
    public partial class ResInlayProductList : ProductModel
    {
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// Four9ToThree9Mark
        /// </summary>
        public int? Four9ToThree9Mark { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// TagsStr
        /// </summary>
        public string TagsStr { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// StockShowModel
        /// </summary>
        public int? StockShowModel { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// GoldTypeName
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// ProductIntId
        /// </summary>
        public int? ProductIntId { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// MaxGoldWeight
        /// </summary>
        public double MaxGoldWeight { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public List<NormalTag> Tags { get; set; }
        /// <summary>
        /// CoverPicture
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// StockNums
        /// </summary>
        public int? StockNums { get; set; }
        /// <summary>
        /// OrderCount
        /// </summary>
        public int? OrderCount { get; set; }
    }
}
