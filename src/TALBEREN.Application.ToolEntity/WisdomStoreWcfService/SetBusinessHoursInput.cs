using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 设置营业时间
    /// </summary>
    public class SetBusinessHoursInput
    {
        /// <summary>
        /// 开始时间（HH:mm）
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间（HH:mm）
        /// </summary>
        public string EndTime { get; set; }
    }
}
