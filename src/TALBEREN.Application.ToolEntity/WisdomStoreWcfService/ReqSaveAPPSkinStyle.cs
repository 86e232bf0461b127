using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqSaveAPPSkinStyle
    /// </summary>
    public partial class ReqSaveAPPSkinStyle
    {
        /// <summary>
        /// ParamSettings
        /// </summary>
        public Dictionary<string, string> ParamSettings { get; set; }
        /// <summary>
        /// StyleId
        /// </summary>
        public string StyleId { get; set; }
    }
}
