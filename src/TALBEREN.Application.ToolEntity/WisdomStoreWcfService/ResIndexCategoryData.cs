using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResIndexCategoryData
    /// </summary>
    public partial class ResIndexCategoryData
    {
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// CategoryData
        /// </summary>
        public List<ResCategoryData> CategoryData { get; set; }
        /// <summary>
        /// LineImgNum
        /// </summary>
        public int? LineImgNum { get; set; }
        /// <summary>
        /// ImgMark
        /// </summary>
        public int? ImgMark { get; set; }
    }
}
