using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者标签关系
    /// </summary>
    public class ConsumerTagMainBLL : WisdomStoreBLL<ConsumerTagMainEntity>
    {
        /// <summary>
        /// 带指定标签的消费者，queryJson：UserId、TagIds
        /// </summary>
        public IEnumerable<ConsumerTagMainEntity> GetConsumerMainPageList(string queryJson, Pagination pagination)
        {
            return GetList(queryJson);
        }

        /// <summary>
        /// 浏览过指定品类的消费者，queryJson：UserId、CateIds
        /// </summary>
        public IEnumerable<ConsumerTagMainEntity> GetConsumerNoTagPageList(string queryJson, Pagination pagination)
        {
            return GetList(queryJson);
        }
    }
}
