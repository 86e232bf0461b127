using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动数据库
    /// </summary>
    internal static class StoreActivityDb
    {
        /// <summary>
        /// 仓储（与智慧门店同库）
        /// </summary>
        public static IRepository Repository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }
    }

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
