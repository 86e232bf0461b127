using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResGeneralCategoryData
    /// </summary>
    public partial class ResGeneralCategoryData
    {
        /// <summary>
        /// ImageUrl
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// Sort
        /// </summary>
        public int Sort { get; set; }
        /// <summary>
        /// SearchParam
        /// </summary>
        public string SearchParam { get; set; }
        /// <summary>
        /// CategoryValue
        /// </summary>
        public double? CategoryValue { get; set; }
        /// <summary>
        /// Unit
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// SubCategoryName
        /// </summary>
        public string SubCategoryName { get; set; }
        /// <summary>
        /// BackgroundColor
        /// </summary>
        public string BackgroundColor { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// JumpType
        /// </summary>
        public int? JumpType { get; set; }
        /// <summary>
        /// DataType
        /// </summary>
        public int? DataType { get; set; }
        /// <summary>
        /// SearchCategoryKey
        /// </summary>
        public string SearchCategoryKey { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
    }
}
