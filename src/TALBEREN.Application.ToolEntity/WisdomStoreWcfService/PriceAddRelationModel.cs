using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// PriceAddRelationModel
    /// </summary>
    public partial class PriceAddRelationModel
    {
        /// <summary>
        /// PriceMechanismId
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// ClassificationId
        /// </summary>
        public string ClassificationId { get; set; }

        /// <summary>
        /// PriceAddMark
        /// </summary>
        public int? PriceAddMark { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
    }
}
