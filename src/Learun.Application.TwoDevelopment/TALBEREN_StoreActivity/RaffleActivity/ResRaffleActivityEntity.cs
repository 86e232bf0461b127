using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 抽奖活动及其任务（保存用）
    /// </summary>
    public class ResRaffleActivityEntity
    {
        /// <summary>
        /// 活动
        /// </summary>
        public RaffleActivityEntity RaffleActivityEntity { get; set; }
        /// <summary>
        /// 活动任务
        /// </summary>
        public List<ActivityTaskEntity> ActivityTasks { get; set; }
    }
}
