using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientAddPriceBatchEntity
    /// </summary>
    [Table("TJ_WisdomStore_ClientAddPriceBatch")]
    public partial class ClientAddPriceBatchEntity
    {
        /// <summary>
        /// AddPriceCategory
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// ClientAddPriceBatchId
        /// </summary>
        public string ClientAddPriceBatchId { get; set; }
        /// <summary>
        /// ClientAddPriceId
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// PriceSonAddName
        /// </summary>
        public string PriceSonAddName { get; set; }
    }
}
