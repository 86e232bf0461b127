using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActivityTaskModel
    /// </summary>
    public partial class ResActivityTaskModel
    {
        /// <summary>
        /// TaskNo
        /// </summary>
        public string TaskNo { get; set; }
        /// <summary>
        /// AwardCount
        /// </summary>
        public int? AwardCount { get; set; }
        /// <summary>
        /// TotalMaxCount
        /// </summary>
        public int? TotalMaxCount { get; set; }

        /// <summary>
        /// SystemMark
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// TaskId
        /// </summary>
        public string TaskId { get; set; }
    }
}
