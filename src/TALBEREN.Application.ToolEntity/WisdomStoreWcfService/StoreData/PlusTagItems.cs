using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// PlusTagItems
    /// </summary>
    public class PlusTagItems
    {
        /// <summary>
        /// TagId
        /// </summary>
        public string TagId { get; set; }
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
        /// <summary>
        /// SortCode
        /// </summary>
        public int SortCode { get; set; }
    }
}
