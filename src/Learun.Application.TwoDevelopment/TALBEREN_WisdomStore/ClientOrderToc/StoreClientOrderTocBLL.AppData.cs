/*
 * Loads one consumer order by its primary key, using the literal connection name "WisdomStore" for
 * the repository.
 */
using Learun.DataBase.Repository;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreClientOrderTocBLL
    {
        /// <summary>
        /// 按订单ID取消费者订单
        /// </summary>
        /// <param name="keyValue">订单ID</param>
        public ClientOrderTocEntity GetEntity(string keyValue)
        {
            return new RepositoryFactory().BaseRepository("WisdomStore").FindEntity<ClientOrderTocEntity>(keyValue);
        }
    }
}
