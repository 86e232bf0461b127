using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayProductList
    /// </summary>
    public partial class ReqInlayProductList
    {
        /// <summary>
        /// Device
        /// </summary>
        public string Device { get; set; }
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
    }
}
