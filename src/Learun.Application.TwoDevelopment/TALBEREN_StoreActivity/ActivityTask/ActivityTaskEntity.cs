using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动任务
    /// </summary>
    [Table("TJ_StoreActivity_ActivityTask")]
    public partial class ActivityTaskEntity
    {
        #region 实体成员
        /// <summary>
        /// 任务ID
        /// </summary>
        [Key]
        public string TaskId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityId { get; set; }
        /// <summary>
        /// 任务编号
        /// </summary>
        public string TaskNo { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string TaskTitle { get; set; }
        /// <summary>
        /// 可获得抽奖次数上限
        /// </summary>
        public int? TotalMaxCount { get; set; }
        /// <summary>
        /// 周期内次数上限
        /// </summary>
        public int? MaxCount { get; set; }
        /// <summary>
        /// 周期类别
        /// </summary>
        public int? DateCategory { get; set; }
        /// <summary>
        /// 系统任务标志
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
