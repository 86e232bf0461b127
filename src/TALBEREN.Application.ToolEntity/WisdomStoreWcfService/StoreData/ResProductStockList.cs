using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductStockList
    /// </summary>
    public partial class ResProductStockList
    {
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// ExpansionMark
        /// </summary>
        public int? ExpansionMark { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double GoldPrice { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// GoldTypeName
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double GoldWeight { get; set; }
        /// <summary>
        /// GoodsParameters
        /// </summary>
        public string GoodsParameters { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
        /// <summary>
        /// MainStoneName
        /// </summary>
        public string MainStoneName { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// RealGoldWeight
        /// </summary>
        public double RealGoldWeight { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// SpecialMark
        /// </summary>
        public int SpecialMark { get; set; }
        /// <summary>
        /// StatusMark
        /// </summary>
        public int StatusMark { get; set; }
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// Four9ToThree9Mark
        /// </summary>
        public int Four9ToThree9Mark { get; set; }
        /// <summary>
        /// MarketPrice
        /// </summary>
        public double? MarketPrice { get; set; }
        /// <summary>
        /// OriginalPrice
        /// </summary>
        public double OriginalPrice { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
    }
}
