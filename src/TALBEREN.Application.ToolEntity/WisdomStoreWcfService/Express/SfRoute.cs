using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顺丰路由节点
    /// </summary>
    public partial class SfRoute
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string acceptTime { get; set; }
        /// <summary>
        /// 地点
        /// </summary>
        public string acceptAddress { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 操作码
        /// </summary>
        public string opCode { get; set; }
    }
}
