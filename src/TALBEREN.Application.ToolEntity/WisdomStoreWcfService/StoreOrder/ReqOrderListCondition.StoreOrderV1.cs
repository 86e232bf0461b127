using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqOrderListCondition
    {
        /// <summary>
        /// 下单时间区间键
        /// </summary>
        public int? CreateDateMark { get; set; }

        /// <summary>
        /// 订单关联标识
        /// </summary>
        public int? OrderLinkMark { get; set; }

        /// <summary>
        /// 导购ID集合
        /// </summary>
        public List<string> CustomerClerkIds { get; set; }
    }
}
