using Learun.DataBase.Repository;
using Learun.Util;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店导购文章
    /// </summary>
    public class StoreShopAdDetailBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取文章
        /// </summary>
        public ShopAdDetailEntity GetEntity(string keyValue)
        {
            if (keyValue.IsEmpty())
                return null;
            return BaseRepository().FindEntity<ShopAdDetailEntity>(keyValue);
        }
    }
}
