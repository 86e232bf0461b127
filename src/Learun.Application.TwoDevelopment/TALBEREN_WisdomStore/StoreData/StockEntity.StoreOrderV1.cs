using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StockEntity
    {
        /// <summary>
        /// 尺寸
        /// </summary>
        public string SizeStr { get; set; }
    }
}
