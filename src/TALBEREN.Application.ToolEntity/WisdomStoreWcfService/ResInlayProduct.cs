using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResInlayProduct
    /// </summary>
    public partial class ResInlayProduct
    {
        /// <summary>
        /// CoverPicture
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// Pictures
        /// </summary>
        public List<PlusPictures> Pictures { get; set; }
        /// <summary>
        /// CostPrice
        /// </summary>
        public double? CostPrice { get; set; }
        /// <summary>
        /// SellPrice
        /// </summary>
        public string SellPrice { get; set; }
        /// <summary>
        /// TagsStr
        /// </summary>
        public string TagsStr { get; set; }
        /// <summary>
        /// TagAlbumsStr
        /// </summary>
        public string TagAlbumsStr { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public List<NormalTag> Tags { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// PriceMechanismMark
        /// </summary>
        public int? PriceMechanismMark { get; set; }
        /// <summary>
        /// Content
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// VideoUrl
        /// </summary>
        public string VideoUrl { get; set; }
        /// <summary>
        /// StockQuantity
        /// </summary>
        public int? StockQuantity { get; set; }
        /// <summary>
        /// OrderCount
        /// </summary>
        public int? OrderCount { get; set; }
        /// <summary>
        /// IsCollect
        /// </summary>
        public int? IsCollect { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// FlashSale
        /// </summary>
        public FlashSaleInfo FlashSale { get; set; }
        /// <summary>
        /// StockSizes
        /// </summary>
        public List<Value<string>> StockSizes { get; set; }
        /// <summary>
        /// UnitName
        /// </summary>
        public string UnitName { get; set; }
        /// <summary>
        /// StoneWeights
        /// </summary>
        public List<Value<decimal>> StoneWeights { get; set; }
        /// <summary>
        /// Claritys
        /// </summary>
        public List<string> Claritys { get; set; }
        /// <summary>
        /// Colors
        /// </summary>
        public List<string> Colors { get; set; }
        /// <summary>
        /// ScmEnCode
        /// </summary>
        public string ScmEnCode { get; set; }
        /// <summary>
        /// TipsHtml
        /// </summary>
        public string TipsHtml { get; set; }
    }
}
