using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 首页品类分组
    /// </summary>
    public class ResWinIndexCategoryData
    {
        /// <summary>
        /// 分组名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 品类
        /// </summary>
        public ResWinCategoryData[] CategoryData { get; set; }
    }
}
