using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResInlayProductGenusModel
    /// </summary>
    public partial class ResInlayProductGenusModel
    {
        /// <summary>
        /// CategoryList
        /// </summary>
        public List<ResCategoryData> CategoryList { get; set; }
        /// <summary>
        /// GenusName
        /// </summary>
        public string GenusName { get; set; }
        /// <summary>
        /// ProductList
        /// </summary>
        public List<ResInlayProductList> ProductList { get; set; }
        /// <summary>
        /// ProductNums
        /// </summary>
        public int ProductNums { get; set; }
        /// <summary>
        /// SearchCategoryKey
        /// </summary>
        public string SearchCategoryKey { get; set; }
        /// <summary>
        /// SearchIds
        /// </summary>
        public List<string> SearchIds { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int SortCode { get; set; }
    }
}
