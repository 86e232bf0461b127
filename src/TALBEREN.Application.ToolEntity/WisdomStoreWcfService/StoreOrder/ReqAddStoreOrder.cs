using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商城下单（购物车结算）
    /// </summary>
    public partial class ReqAddStoreOrder
    {
        /// <summary>
        /// 购物车ID
        /// </summary>
        public string[] CartIds { get; set; }
        /// <summary>
        /// 使用的优惠券ID
        /// </summary>
        public List<string> CouponIds { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public string MachineEncode { get; set; }
        /// <summary>
        /// 收货信息
        /// </summary>
        public OutAccept Accept { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public int? OrderFrom { get; set; }
        /// <summary>
        /// 金价标识
        /// </summary>
        public string GoldTag { get; set; }
        /// <summary>
        /// 配送方式
        /// </summary>
        public int? AcceptType { get; set; }
    }
}
