using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCategoryData
    /// </summary>
    public partial class ResCategoryData
    {
        /// <summary>
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// ImageUrl
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// Sort
        /// </summary>
        public int Sort { get; set; }
        /// <summary>
        /// SearchCategoryKey
        /// </summary>
        public string SearchCategoryKey { get; set; }
        /// <summary>
        /// CategoryValue
        /// </summary>
        public int? CategoryValue { get; set; }
        /// <summary>
        /// Unit
        /// </summary>
        public string Unit { get; set; }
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
    }
}
