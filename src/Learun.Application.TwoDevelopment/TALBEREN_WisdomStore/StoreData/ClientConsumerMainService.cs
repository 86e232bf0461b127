using Learun.DataBase.Repository;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者编号
    /// </summary>
    public class ClientConsumerMainService
    {
        /// <summary>
        /// 下一个消费者数字编号（当前最大编号加一）
        /// </summary>
        public int GetCustomerIntId()
        {
            var db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var ids = db.FindList<ClientConsumerMainEntity>(t => true).Select(t => t.ConsumerIntId ?? 0).ToList();
            return (ids.Count == 0 ? 0 : ids.Max()) + 1;
        }
    }
}
