using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// UniAPP版本
    /// </summary>
    public partial class ResUniAPPVersionModel
    {
        /// <summary>
        /// 应用编码
        /// </summary>
        public string AppVersionCode { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
    }
}
