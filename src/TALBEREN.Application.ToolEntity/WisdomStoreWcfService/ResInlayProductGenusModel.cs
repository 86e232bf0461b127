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
        /// GenusName
        /// </summary>
        public string GenusName { get; set; }
        /// <summary>
        /// SearchParam
        /// </summary>
        public string SearchParam { get; set; }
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
        public List<ResInlayProductList> ProductList { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// BackgrouundColor
        /// </summary>
        public string BackgrouundColor { get; set; }
        /// <summary>
        /// BackgrouundImg
        /// </summary>
        public string BackgrouundImg { get; set; }
    }
}
