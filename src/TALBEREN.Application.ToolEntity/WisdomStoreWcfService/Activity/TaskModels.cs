using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动任务
    /// </summary>
    public partial class ResActivityTaskModel
    {
        public string TaskId { get; set; }
        /// <summary>
        /// 任务编号（E6EA99BF下单 14157DC5分享）
        /// </summary>
        public string TaskNo { get; set; }
        public string ActivityId { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string TaskTitle { get; set; }
        /// <summary>
        /// 可获得抽奖次数上限
        /// </summary>
        public int TotalMaxCount { get; set; }
        /// <summary>
        /// 已获得抽奖次数
        /// </summary>
        public int AwardCount { get; set; }
        /// <summary>
        /// 周期类别（0活动期间）
        /// </summary>
        public int? DateCategory { get; set; }
        public int? SystemMark { get; set; }
        public int? EnabledMark { get; set; }
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// 新增或修改活动任务参数
    /// </summary>
    public class ReqActivityTaskModel
    {
        public ResActivityTaskModel ResActivityTaskModel { get; set; }
    }
}
