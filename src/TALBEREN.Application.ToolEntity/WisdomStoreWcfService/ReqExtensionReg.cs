using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 推广注册
    /// </summary>
    public partial class ReqExtensionReg
    {
        /// <summary>
        /// 分享分类
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int Count { get; set; }
    }
}
