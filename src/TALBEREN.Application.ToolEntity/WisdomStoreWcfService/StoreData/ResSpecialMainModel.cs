using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialMainModel
    /// </summary>
    public class ResSpecialMainModel
    {
        /// <summary>
        /// FunctionalModule
        /// </summary>
        public StoreFunctionalModule FunctionalModule { get; set; }
        /// <summary>
        /// LimitSecond
        /// </summary>
        public int LimitSecond { get; set; }
        /// <summary>
        /// StyleMainId
        /// </summary>
        public string StyleMainId { get; set; }
        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime? EndDate { get; set; }
    }
}
