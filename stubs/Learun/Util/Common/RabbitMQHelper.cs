// Stand-in for RabbitMQHelper (the RabbitMQ producer of Learun.Util.Common): messages go to an in-process queue.
using System.Collections.Concurrent;

namespace Learun.Util.Common
{
    /// <summary>
    /// 消息队列
    /// </summary>
    public class RabbitMQHelper
    {
        /// <summary>
        /// 已发布的消息
        /// </summary>
        public static readonly ConcurrentQueue<string> Messages = new ConcurrentQueue<string>();

        /// <summary>
        /// 发布消息
        /// </summary>
        public void ProduceMessage(string message)
        {
            Messages.Enqueue(message);
        }
    }
}
