using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResStyleModel
    /// </summary>
    public partial class ResStyleModel
    {
        /// <summary>
        /// StyleName
        /// </summary>
        public string StyleName { get; set; }
        /// <summary>
        /// Columns
        /// </summary>
        public int? Columns { get; set; }
        /// <summary>
        /// CategoryList
        /// </summary>
        public List<ResSpecialCategoryData> CategoryList { get; set; }
    }
}
