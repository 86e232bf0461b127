using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusCartList
    {
        /// <summary>
        /// FlashSale
        /// </summary>
        public FlashSaleInfo FlashSale { get; set; }
    }
}
