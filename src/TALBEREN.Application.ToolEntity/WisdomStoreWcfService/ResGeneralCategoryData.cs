using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 通用产品类别
    /// </summary>
    public partial class ResGeneralCategoryData
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }
        /// <summary>
        /// BackgroundColor
        /// </summary>
        public string BackgroundColor { get; set; }
        /// <summary>
        /// CategoryValue
        /// </summary>
        public int CategoryValue { get; set; }
        /// <summary>
        /// DataType
        /// </summary>
        public int DataType { get; set; }
        /// <summary>
        /// JumpType
        /// </summary>
        public int JumpType { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// SearchParam
        /// </summary>
        public string SearchParam { get; set; }
        /// <summary>
        /// SubCategoryName
        /// </summary>
        public string SubCategoryName { get; set; }
        /// <summary>
        /// Unit
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// SearchCategoryKey
        /// </summary>
        public string SearchCategoryKey { get; set; }
        /// <summary>
        /// PriceAddId
        /// </summary>
        public string PriceAddId { get; set; }
    }
}
