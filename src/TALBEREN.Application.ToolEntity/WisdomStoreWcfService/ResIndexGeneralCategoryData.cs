using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResIndexGeneralCategoryData
    /// </summary>
    public partial class ResIndexGeneralCategoryData
    {
        /// <summary>
        /// LineImgNum
        /// </summary>
        public int? LineImgNum { get; set; }
        /// <summary>
        /// ImgMark
        /// </summary>
        public int? ImgMark { get; set; }
        /// <summary>
        /// CategoryData
        /// </summary>
        public List<ResGeneralCategoryData> CategoryData { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
