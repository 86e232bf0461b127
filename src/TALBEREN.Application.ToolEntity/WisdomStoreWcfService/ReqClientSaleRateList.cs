using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 修改价格体系
    /// </summary>
    public class ReqClientSaleRateList
    {
        /// <summary>
        /// 价格体系列表
        /// </summary>
        public List<ResClientSaleRate> ClientSaleRates { get; set; }
    }
}
