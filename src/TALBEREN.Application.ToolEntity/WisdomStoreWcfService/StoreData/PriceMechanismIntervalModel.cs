using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// PriceMechanismIntervalModel
    /// </summary>
    public partial class PriceMechanismIntervalModel
    {
        /// <summary>
        /// AddValue
        /// </summary>
        public decimal? AddValue { get; set; }
        /// <summary>
        /// EndValue
        /// </summary>
        public decimal? EndValue { get; set; }
        /// <summary>
        /// StartValue
        /// </summary>
        public decimal? StartValue { get; set; }
        /// <summary>
        /// FeeCategoryMode
        /// </summary>
        public int? FeeCategoryMode { get; set; }
    }
}
