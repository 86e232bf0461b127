using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 新增或修改线下活动卡券
    /// </summary>
    public class ReqActivityCouponMainModel
    {
        /// <summary>
        /// 活动卡券
        /// </summary>
        public ResActivityCouponMainModel ActiveCouponMainModel { get; set; }
    }
}
