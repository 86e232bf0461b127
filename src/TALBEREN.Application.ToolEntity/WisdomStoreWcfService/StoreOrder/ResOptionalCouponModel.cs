using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 预结算优惠结果
    /// </summary>
    public partial class ResOptionalCouponModel
    {
        /// <summary>
        /// 是否已领取
        /// </summary>
        public int IsCollect { get; set; }
        /// <summary>
        /// 最优优惠金额
        /// </summary>
        public decimal? DefaultAmount { get; set; }
        /// <summary>
        /// 可用优惠券（IsCheck
        /// </summary>
        public List<CouponDiscountModel> CouponDiscountList { get; set; }
        /// <summary>
        /// 优惠商品
        /// </summary>
        public List<ProductDiscountModel> ProductDiscountList { get; set; }
        /// <summary>
        /// 不可用原因
        /// </summary>
        public Error Error { get; set; }
    }
}
