// Stand-in for the RabbitMQ message producer: messages are kept in the process, in the order produced.
using System.Collections.Concurrent;

namespace Learun.Util
{
    /// <summary>
    /// RabbitMQ消息队列
    /// </summary>
    public class RabbitMQHelper
    {
        /// <summary>
        /// 已发送的消息
        /// </summary>
        public static readonly ConcurrentQueue<string> Messages = new ConcurrentQueue<string>();

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="message">消息内容</param>
        public void ProduceMessage(string message)
        {
            Messages.Enqueue(message);
        }
    }
}
