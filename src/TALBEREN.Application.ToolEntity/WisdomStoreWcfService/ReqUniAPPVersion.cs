using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqUniAPPVersion
    /// </summary>
    public partial class ReqUniAPPVersion
    {
        /// <summary>
        /// AppVersionCode
        /// </summary>
        public string AppVersionCode { get; set; }
    }
}
