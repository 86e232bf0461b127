using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ApiResultData
    /// </summary>
    public class ApiResultData
    {
        /// <summary>
        /// msgData
        /// </summary>
        public ApiMsgData msgData { get; set; }
    }
}
