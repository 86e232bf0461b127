using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialMainModel
    /// </summary>
    public partial class ResSpecialMainModel
    {
        /// <summary>
        /// LimitSecond
        /// </summary>
        public int? LimitSecond { get; set; }
        /// <summary>
        /// StyleMainId
        /// </summary>
        public string StyleMainId { get; set; }
        /// <summary>
        /// FunctionalModule
        /// </summary>
        public Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreFunctionalModule FunctionalModule { get; set; }

        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime? EndDate { get; set; }
    }
}
