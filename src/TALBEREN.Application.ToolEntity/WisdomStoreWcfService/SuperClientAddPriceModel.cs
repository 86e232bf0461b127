using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 附加费项
    /// </summary>
    public partial class SuperClientAddPriceModel
    {
        /// <summary>
        /// 附加费ID
        /// </summary>
        public string PriceAddId { get; set; }

        /// <summary>
        /// 附加费名称
        /// </summary>
        public string PriceAddName { get; set; }
    }
}
