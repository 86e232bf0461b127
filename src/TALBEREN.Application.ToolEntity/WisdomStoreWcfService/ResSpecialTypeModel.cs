using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专题栏目
    /// </summary>
    public partial class ResSpecialTypeModel
    {
        /// <summary>
        /// 专题分类
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 数据分类
        /// </summary>
        public int DataCategory { get; set; }

        /// <summary>
        /// 搜索键
        /// </summary>
        public string SearchKey { get; set; }

        /// <summary>
        /// 数据ID
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// 搜索条件
        /// </summary>
        public string SearchParam { get; set; }

        /// <summary>
        /// 主石标记
        /// </summary>
        public int? MainStoneMark { get; set; }

    }
}
