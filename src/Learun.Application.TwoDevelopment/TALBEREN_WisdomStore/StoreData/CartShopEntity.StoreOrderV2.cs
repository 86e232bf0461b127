using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CartShopEntity
    {
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// CustomerEmployeeId
        /// </summary>
        public string CustomerEmployeeId { get; set; }
    }
}
