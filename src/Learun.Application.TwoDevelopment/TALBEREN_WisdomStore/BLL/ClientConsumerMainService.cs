using Learun.DataBase.Repository;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾客服务
    /// </summary>
    public partial class ClientConsumerMainService
    {
        /// <summary>
        /// 当前最大的顾客数字ID（没有顾客时为0）
        /// </summary>
        public int GetCustomerIntId()
        {
            var ids = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ClientConsumerMainEntity>()
                .Where(t => t.ConsumerIntId.HasValue).Select(t => t.ConsumerIntId.Value).ToList();
            return ids.Any() ? ids.Max() : 0;
        }
    }
}
