using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResGlobalPriceRate
    /// </summary>
    public partial class ResGlobalPriceRate
    {
        /// <summary>
        /// ClientGlobalPriceList
        /// </summary>
        public List<ClientGlobalPriceModel> ClientGlobalPriceList { get; set; }
    }
}
