/*
 * Opens repositories on the WisdomStoreDb connection and runs a piece of work inside one
 * transaction.
 */
using Learun.DataBase.Repository;
using System;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 智慧门店库的仓储（活动与专题的 BLL 共用）
    /// </summary>
    internal static class WisdomStoreRepository
    {
        /// <summary>
        /// 打开仓储
        /// </summary>
        public static IRepository Open()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 在一个事务中执行：完成则提交，出错则回滚并抛出
        /// </summary>
        public static void InTrans(Action<IRepository> work)
        {
            // Each call gets a new repository, so work must use the db it is given to stay inside
            // the transaction.
            IRepository db = Open().BeginTrans();
            try
            {
                work(db);
                db.Commit();
            }
            catch (Exception)
            {
                // Failures in work and in Commit both roll back, and the bare throw keeps the
                // original stack trace.
                db.Rollback();
                throw;
            }
        }
    }
}
