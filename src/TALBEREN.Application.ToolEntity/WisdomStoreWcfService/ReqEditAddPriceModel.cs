using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqEditAddPriceModel
    /// </summary>
    public partial class ReqEditAddPriceModel
    {
        /// <summary>
        /// ClientAddPriceModel
        /// </summary>
        public ClientAddPriceModel ClientAddPriceModel { get; set; }
    }
}
