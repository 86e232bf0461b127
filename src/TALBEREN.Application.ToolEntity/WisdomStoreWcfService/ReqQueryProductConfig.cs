using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqQueryProductConfig
    /// </summary>
    public partial class ReqQueryProductConfig
    {
        /// <summary>
        /// SpecialMainId
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// Keyword
        /// </summary>
        public string Keyword { get; set; }
    }
}
