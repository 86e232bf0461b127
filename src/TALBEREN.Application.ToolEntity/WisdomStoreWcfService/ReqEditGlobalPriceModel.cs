using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqEditGlobalPriceModel
    /// </summary>
    public partial class ReqEditGlobalPriceModel
    {
        /// <summary>
        /// ClientGlobalPriceList
        /// </summary>
        public List<ClientGlobalPriceModel> ClientGlobalPriceList { get; set; }
    }
}
