using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqSpecialMainModel
    /// </summary>
    public partial class ReqSpecialMainModel
    {
        /// <summary>
        /// SpecialMainId
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// StyleMainId
        /// </summary>
        public string StyleMainId { get; set; }
    }
}
