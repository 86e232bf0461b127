using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顺丰路由查询结果
    /// </summary>
    public partial class ApiResultData
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool success { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public string errorCode { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errorMsg { get; set; }
        /// <summary>
        /// 路由数据
        /// </summary>
        public SfMsgData msgData { get; set; }
    }
}
