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
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// AddPriceModel
        /// </summary>
        public int? AddPriceModel { get; set; }
        /// <summary>
        /// CustomMark
        /// </summary>
        public int? CustomMark { get; set; }
        /// <summary>
        /// PriceAddName
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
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
