using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResPlusCartList
    /// </summary>
    public partial class ResPlusCartList
    {
        /// <summary>
        /// GoodsId
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// CostPrice
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// SaleFeePrice
        /// </summary>
        public double SaleFeePrice { get; set; }
        /// <summary>
        /// SaleOtherFeePrice
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// CartId
        /// </summary>
        public string CartId { get; set; }
        /// <summary>
        /// CertificateCategoryId
        /// </summary>
        public int CertificateCategoryId { get; set; }
        /// <summary>
        /// CertificateId
        /// </summary>
        public string CertificateId { get; set; }
        /// <summary>
        /// CertificatePice
        /// </summary>
        public double CertificatePice { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// DiscountedPrice
        /// </summary>
        public double DiscountedPrice { get; set; }
        /// <summary>
        /// Error
        /// </summary>
        public Error Error { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double GoldPrice { get; set; }
        /// <summary>
        /// GoodsImg
        /// </summary>
        public string GoodsImg { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// NoStockMark
        /// </summary>
        public int NoStockMark { get; set; }
        /// <summary>
        /// Parameters
        /// </summary>
        public string Parameters { get; set; }
        /// <summary>
        /// PriceMechanismMark
        /// </summary>
        public int PriceMechanismMark { get; set; }
        /// <summary>
        /// ProcessFeeName
        /// </summary>
        public string ProcessFeeName { get; set; }
        /// <summary>
        /// Quantity
        /// </summary>
        public int Quantity { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// SpecialMark
        /// </summary>
        public int SpecialMark { get; set; }
        /// <summary>
        /// StockQuantity
        /// </summary>
        public int StockQuantity { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public List<NormalTag> Tags { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
    }
}
