using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单
    /// </summary>
    [Table("TJ_WisdomStore_ClientOrder")]
    public class ClientOrderEntity
    {
        #region 实体成员
        /// <summary>
        /// 订单ID
        /// </summary>
        [Key]
        public string OrderId { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public int? OrderType { get; set; }
        /// <summary>
        /// 消费者类型
        /// </summary>
        public int? ConsumerType { get; set; }
        /// <summary>
        /// 消费者ID
        /// </summary>
        public string ConsumerId { get; set; }
        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal? OrderAmount { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
