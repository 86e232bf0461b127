/*
 * Adds one-argument overloads that fetch the two consumer lists without paging.
 */
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ConsumerTagMainBLL
    {
        /// <summary>
        /// 获取有任一标签的消费者（不分页）
        /// </summary>
        public IEnumerable<ResConsumerMainModel> GetConsumerMainPageList(string queryJson)
        {
            // The explicit null selects the two-parameter overload. Calling with queryJson alone
            // would bind to this method again.
            return GetConsumerMainPageList(queryJson, null);
        }

        /// <summary>
        /// 获取浏览过任一品类的消费者（不分页）
        /// </summary>
        public IEnumerable<ResConsumerMainModel> GetConsumerNoTagPageList(string queryJson)
        {
            return GetConsumerNoTagPageList(queryJson, null);
        }
    }
}
