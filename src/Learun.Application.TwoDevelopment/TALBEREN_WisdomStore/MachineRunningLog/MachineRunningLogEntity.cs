using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 设备运行日志（按天统计）
    /// </summary>
    [Table("TJ_WisdomStore_MachineRunningLog")]
    public class MachineRunningLogEntity
    {
        #region 实体成员
        /// <summary>
        /// 日志ID
        /// </summary>
        [Key]
        public string MachineRunningLogId { get; set; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string MachineId { get; set; }
        /// <summary>
        /// 统计日期
        /// </summary>
        public DateTime? StatisticsDate { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// 运行分钟数
        /// </summary>
        public int? TakeMinute { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
