using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqQueryProductConfig
    /// </summary>
    public class ReqQueryProductConfig
    {
        /// <summary>
        /// Keyword
        /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// SpecialMainId
        /// </summary>
        public string SpecialMainId { get; set; }
    }
}
