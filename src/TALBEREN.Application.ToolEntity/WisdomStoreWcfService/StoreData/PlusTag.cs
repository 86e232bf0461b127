using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// PlusTag
    /// </summary>
    public class PlusTag
    {
        /// <summary>
        /// TagId
        /// </summary>
        public string TagId { get; set; }
        /// <summary>
        /// TagName
        /// </summary>
        public string TagName { get; set; }
    }
}
