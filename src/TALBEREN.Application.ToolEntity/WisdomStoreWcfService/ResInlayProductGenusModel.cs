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
        /// SearchParam
        /// </summary>
        public string SearchParam { get; set; }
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
