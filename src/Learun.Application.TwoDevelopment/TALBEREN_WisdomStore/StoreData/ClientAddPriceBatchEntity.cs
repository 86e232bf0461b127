using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientAddPriceBatchEntity
    /// </summary>
    [Table("STORE_ClientAddPriceBatch")]
    public class ClientAddPriceBatchEntity
    {
            /// <summary>
        /// AddPriceCategory
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// ClientAddPriceBatchId
        /// </summary>
        [Key]
        public string ClientAddPriceBatchId { get; set; }
        /// <summary>
        /// ClientAddPriceId
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// PriceSonAddName
        /// </summary>
        public string PriceSonAddName { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
}
}
