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
        /// TagName
        /// </summary>
        public string TagName { get; set; }
    }
}
