using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqPlusOrderList
    {
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// 导购ID
        /// </summary>
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 导购ID集合
        /// </summary>
        public List<string> CustomerClerkIds { get; set; }

        /// <summary>
        /// 订单关联标识
        /// </summary>
        public int? OrderLinkMark { get; set; }
    }
}
