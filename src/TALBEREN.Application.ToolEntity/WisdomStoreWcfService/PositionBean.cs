using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 热区位置
    /// </summary>
    public class PositionBean
    {
        /// <summary>
        /// 起点X
        /// </summary>
        public decimal? StartX { get; set; }

        /// <summary>
        /// 起点Y
        /// </summary>
        public decimal? StartY { get; set; }

        /// <summary>
        /// 终点X
        /// </summary>
        public decimal? EndX { get; set; }

        /// <summary>
        /// 终点Y
        /// </summary>
        public decimal? EndY { get; set; }
    }
}
