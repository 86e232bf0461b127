using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderTocEntity
    {
        /// <summary>
        /// PLUSGoldPrice
        /// </summary>
        public decimal? PLUSGoldPrice { get; set; }
    }
}
