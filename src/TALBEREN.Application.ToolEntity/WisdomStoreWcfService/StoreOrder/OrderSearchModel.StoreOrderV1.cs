using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class OrderSearchModel
    {
        /// <summary>
        /// 下单开始时间
        /// </summary>
        public string CreateDateStart { get; set; }

        /// <summary>
        /// 下单结束时间
        /// </summary>
        public string CreateDateEnd { get; set; }
    }
}
