using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 品类
    /// </summary>
    public class ResWinCategoryData
    {
        /// <summary>
        /// 品类主键
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 品类名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int SortCode { get; set; }
        /// <summary>
        /// 产品数
        /// </summary>
        public int Nums { get; set; }
    }
}
