using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专题样式详情
    /// </summary>
    public partial class ResSpecialStyleDetailsModel
    {
        /// <summary>
        /// 样式详情ID
        /// </summary>
        public string StyleDetailsId { get; set; }

        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }

        /// <summary>
        /// 数据分类
        /// </summary>
        public int? DataCategory { get; set; }

        /// <summary>
        /// 背景图
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// 前景图
        /// </summary>
        public string ForegroundImage { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }
    }
}
