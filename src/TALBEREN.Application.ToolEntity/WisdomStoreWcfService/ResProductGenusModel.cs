using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductGenusModel
    /// </summary>
    public partial class ResProductGenusModel
    {
        /// <summary>
        /// GenusName
        /// </summary>
        public string GenusName { get; set; }
        /// <summary>
        /// SearchCategoryKey
        /// </summary>
        public string SearchCategoryKey { get; set; }
        /// <summary>
        /// SearchIds
        /// </summary>
        public List<string> SearchIds { get; set; }
        /// <summary>
        /// CategoryList
        /// </summary>
        public List<ResCategoryData> CategoryList { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// Columns
        /// </summary>
        public int? Columns { get; set; }
        /// <summary>
        /// Rows
        /// </summary>
        public int? Rows { get; set; }
        /// <summary>
        /// RollingDirection
        /// </summary>
        public int? RollingDirection { get; set; }
        /// <summary>
        /// ProductList
        /// </summary>
        public List<ResProductList> ProductList { get; set; }
    }
}
