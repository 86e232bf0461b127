using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 敏感词检测
    /// </summary>
    public partial class ReqContains
    {
        /// <summary>
        /// 检测内容
        /// </summary>
        public string Context { get; set; }
    }
}
