using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 首页品类
    /// </summary>
    public partial class ResIndexCategoryData
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 每行图片数
        /// </summary>
        public int? LineImgNum { get; set; }

        /// <summary>
        /// 图片标识
        /// </summary>
        public int? ImgMark { get; set; }

        /// <summary>
        /// 品类
        /// </summary>
        public List<ResCategoryData> CategoryData { get; set; }
    }

    /// <summary>
    /// 首页通用品类
    /// </summary>
    public partial class ResIndexGeneralCategoryData
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 每行图片数
        /// </summary>
        public int? LineImgNum { get; set; }

        /// <summary>
        /// 图片标识
        /// </summary>
        public int? ImgMark { get; set; }

        /// <summary>
        /// 品类
        /// </summary>
        public List<ResGeneralCategoryData> CategoryData { get; set; }
    }

    /// <summary>
    /// 首页分类样式区
    /// </summary>
    public partial class ResStyleModel
    {
        /// <summary>
        /// 样式名
        /// </summary>
        public string StyleName { get; set; }

        /// <summary>
        /// 列数
        /// </summary>
        public int Columns { get; set; }

        /// <summary>
        /// 品类
        /// </summary>
        public List<ResSpecialCategoryData> CategoryList { get; set; }
    }

    /// <summary>
    /// 首页类型
    /// </summary>
    public partial class ResProductGenusModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string GenusName { get; set; }

        /// <summary>
        /// 搜索键
        /// </summary>
        public string SearchCategoryKey { get; set; }

        /// <summary>
        /// 搜索ID
        /// </summary>
        public List<string> SearchIds { get; set; }

        /// <summary>
        /// 品类
        /// </summary>
        public List<ResCategoryData> CategoryList { get; set; }

        /// <summary>
        /// 列数
        /// </summary>
        public int Columns { get; set; }

        /// <summary>
        /// 行数
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// 滚动方向
        /// </summary>
        public int RollingDirection { get; set; }
    }
}
