using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderList
    {
        /// <summary>
        /// 导购会员信息
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }

        /// <summary>
        /// 订单明细
        /// </summary>
        public List<PlusOrderEntry> OrderEntry { get; set; }
    }
}
