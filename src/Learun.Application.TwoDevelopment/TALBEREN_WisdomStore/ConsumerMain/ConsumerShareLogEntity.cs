using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者分享记录
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerShareLog")]
    public class ConsumerShareLogEntity
    {
        #region 实体成员
        /// <summary>
        /// 记录ID
        /// </summary>
        [Key]
        public string ShareLogId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 消费者ID
        /// </summary>
        public string ConsumerId { get; set; }
        /// <summary>
        /// 消费者类型
        /// </summary>
        public int? ConsumerType { get; set; }
        /// <summary>
        /// 分享内容ID
        /// </summary>
        public string DataId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
