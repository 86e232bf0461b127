using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ProductListConditionModel
    /// </summary>
    public partial class ProductListConditionModel
    {
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// SearchType
        /// </summary>
        public string SearchType { get; set; }
        /// <summary>
        /// SearchKey
        /// </summary>
        public string SearchKey { get; set; }
        /// <summary>
        /// SelectdItems
        /// </summary>
        public List<SearchItem> SelectdItems { get; set; }
        /// <summary>
        /// Sort
        /// </summary>
        public int? Sort { get; set; }
        /// <summary>
        /// IsRefresh
        /// </summary>
        public int? IsRefresh { get; set; }
        /// <summary>
        /// InputItems
        /// </summary>
        public SearchValue InputItems { get; set; }
    }
}
