using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientAddPriceBatchEntity
    /// </summary>
    public partial class ClientAddPriceBatchEntity
    {
        /// <summary>
        /// PriceSonAddName
        /// </summary>
        public string PriceSonAddName { get; set; }
    }
}
