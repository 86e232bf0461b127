using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientAddPriceEntity
    /// </summary>
    public partial class ClientAddPriceEntity : WisdomStoreEntityBase
    {
        /// <summary>
        /// CategoryItemId
        /// </summary>
        public string CategoryItemId { get; set; }
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// Mark
        /// </summary>
        public int? Mark { get; set; }
    }
}
