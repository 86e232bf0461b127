using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCustomerPriceRate
    /// </summary>
    public partial class ResCustomerPriceRate
    {
        /// <summary>
        /// ClientAddPriceList
        /// </summary>
        public List<ClientAddPriceModel> ClientAddPriceList { get; set; }
    }
}
