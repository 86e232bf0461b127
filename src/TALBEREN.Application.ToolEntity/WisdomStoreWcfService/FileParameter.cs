using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 水印位置
    /// </summary>
    public partial class FileParameter
    {
        /// <summary>
        /// 横坐标
        /// </summary>
        public int X { get; set; }
        /// <summary>
        /// 纵坐标
        /// </summary>
        public int Y { get; set; }
        /// <summary>
        /// 缩放比例
        /// </summary>
        public int P { get; set; }
    }
}
