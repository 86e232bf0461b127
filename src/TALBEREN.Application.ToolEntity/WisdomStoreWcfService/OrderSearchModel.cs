using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单搜索
    /// </summary>
    public partial class OrderSearchModel
    {
        /// <summary>
        /// 搜索（订单号、收货人、手机号、商品）
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public int? OrderState { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }
    }
}
