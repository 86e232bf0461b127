/*
 * Queues messages by inserting each one as a row in TJ_WisdomStore_MqMessage through the
 * WisdomStore repository, without talking to a broker directly. MqMessageEntity is the row shape
 * that ProduceMessage writes.
 */
using Learun.DataBase.Repository;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 消息队列（本机：消息写入队列表，由消息服务取用）
    /// </summary>
    public class RabbitMQHelper
    {
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="message">消息（JSON）</param>
        public void ProduceMessage(string message)
        {
            // Each call inserts a new row with a fresh GUID key and the local time, so identical
            // messages sent twice become two separate rows.
            new RepositoryFactory().BaseRepository("WisdomStore").Insert(new MqMessageEntity
            {
                MqMessageId = Guid.NewGuid().ToString(),
                Message = message,
                CreateDate = DateTime.Now
            });
        }
    }

    /// <summary>
    /// 队列消息
    /// </summary>
    [Table("TJ_WisdomStore_MqMessage")]
    public class MqMessageEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string MqMessageId { get; set; }

        /// <summary>
        /// 消息（JSON）
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
