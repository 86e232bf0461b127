using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResStyleModel
    /// </summary>
    public class ResStyleModel
    {
        /// <summary>
        /// CategoryList
        /// </summary>
        public List<ResSpecialCategoryData> CategoryList { get; set; }
        /// <summary>
        /// Columns
        /// </summary>
        public int Columns { get; set; }
        /// <summary>
        /// StyleName
        /// </summary>
        public string StyleName { get; set; }
    }
}
