using Learun.DataBase.Repository;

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
    }
}
