using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StockEntity
    {
        /// <summary>
        /// SizeStr
        /// </summary>
        public string SizeStr { get; set; }
    }
}
