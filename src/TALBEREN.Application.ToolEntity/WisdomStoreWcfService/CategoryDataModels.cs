using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 品类数据项
    /// </summary>
    public partial class ResCategoryData
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 品类名称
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
        /// 搜索键
        /// </summary>
        public string SearchCategoryKey { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int? CategoryValue { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 跳转类型
        /// </summary>
        public int? JumpType { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        public int? DataType { get; set; }
    }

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
    /// 通用品类数据项
    /// </summary>
    public partial class ResGeneralCategoryData
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 品类名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 副标题
        /// </summary>
        public string SubCategoryName { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// 搜索参数（JSON）
        /// </summary>
        public string SearchParam { get; set; }

        /// <summary>
        /// 搜索键
        /// </summary>
        public string SearchCategoryKey { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int? CategoryValue { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 跳转类型
        /// </summary>
        public int? JumpType { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        public int? DataType { get; set; }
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
    /// 特殊样式品类
    /// </summary>
    public partial class ResSpecialCategoryData
    {
        /// <summary>
        /// 品类
        /// </summary>
        public ResCategoryData ResWinCategoryData { get; set; }

        /// <summary>
        /// 样式级别
        /// </summary>
        public int SpecialGrade { get; set; }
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
