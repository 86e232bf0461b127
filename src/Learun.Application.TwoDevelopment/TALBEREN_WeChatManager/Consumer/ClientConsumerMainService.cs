/*
 * Returns the largest numeric consumer id stored in the WisdomStore database.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 消费者数据服务
    /// </summary>
    public class ClientConsumerMainService
    {
        /// <summary>
        /// 当前最大的消费者数字编号
        /// </summary>
        public int GetCustomerIntId()
        {
            // A null ConsumerIntId counts as 0, and an empty table gives 0 instead of throwing.
            // Example: ids 3, null and 7 give 7.
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList<ClientConsumerMainEntity>()
                .Select(t => t.ConsumerIntId ?? 0).DefaultIfEmpty(0).Max();
        }
    }
}
