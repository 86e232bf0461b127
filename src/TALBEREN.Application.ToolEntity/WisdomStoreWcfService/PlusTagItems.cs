using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// PlusTagItems
    /// </summary>
    public partial class PlusTagItems
    {
        /// <summary>
        /// TagId
        /// </summary>
        public double? TagId { get; set; }

        /// <summary>
        /// TagItemId
        /// </summary>
        public string TagItemId { get; set; }
        /// <summary>
        /// TagItemName
        /// </summary>
        public string TagItemName { get; set; }

        /// <summary>
        /// TagName
        /// </summary>
        public string TagName { get; set; }
    }
}
