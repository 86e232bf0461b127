using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// PlusTag
    /// </summary>
    public partial class PlusTag
    {
        /// <summary>
        /// TagId
        /// </summary>
        public double? TagId { get; set; }
        /// <summary>
        /// TagName
        /// </summary>
        public string TagName { get; set; }
    }
}
