using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResPlusCartList
    /// </summary>
    public partial class ResPlusCartList
    {
        /// <summary>
        /// GoodsId
        /// </summary>
        public string GoodsId { get; set; }

        /// <summary>
        /// GoldWeight
        /// </summary>
        public double? GoldWeight { get; set; }
    }
}
