using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 零售订单
    /// </summary>
    [Table("TJ_WisdomStore_ClientOrderToc")]
    public partial class ClientOrderTocEntity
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
        /// 商城订单号
        /// </summary>
        public string OrderNoToc { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerEmployeeId { get; set; }
        /// <summary>
        /// 顾问昵称
        /// </summary>
        public string ClerkNickName { get; set; }
        /// <summary>
        /// 下单会员昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 下单会员手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 订单总金额
        /// </summary>
        public decimal? TotalPrice { get; set; }
        /// <summary>
        /// 订单状态：0 待确认，1 已下单，2 已付款，3 已发货，4 已完成，-1 已取消
        /// </summary>
        public int? OrderState { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
