using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动任务
    /// </summary>
    [Table("TJ_WisdomStore_ActivityTask")]
    public partial class ActivityTaskEntity
    {
        /// <summary>
        /// SystemMark
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// TaskId
        /// </summary>
        [Key]
        public string TaskId { get; set; }
        /// <summary>
        /// TaskNo
        /// </summary>
        public string TaskNo { get; set; }
    }
}
