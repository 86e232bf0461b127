/*
 * Reads one information-content record by key from the WisdomStoreDb connection.
 */
using Learun.DataBase.Repository;
using Learun.Util;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 资讯内容
    /// </summary>
    public class ActivityContentMainBLL
    {
        /// <summary>
        /// 获取资讯内容
        /// </summary>
        public ActivityContentMainEntity GetEntity(string keyValue)
        {
            // An empty key returns null without running a query.
            if (keyValue.IsEmpty())
                return null;
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindEntity<ActivityContentMainEntity>(keyValue);
        }
    }
}
