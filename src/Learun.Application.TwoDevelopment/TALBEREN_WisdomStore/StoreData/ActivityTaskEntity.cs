using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ActivityTask
    /// </summary>
    [Table("TJ_WisdomStore_ActivityTask")]
    public class ActivityTaskEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ActivityTaskId { get; set; }
        /// <summary>
        /// SystemMark
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// TaskId
        /// </summary>
        public string TaskId { get; set; }
        /// <summary>
        /// TaskNo
        /// </summary>
        public string TaskNo { get; set; }
    }
}
