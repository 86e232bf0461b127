using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 通用配置明细（客户服务用到的字段）
    /// </summary>
    public partial class ResConfigDetailModel
    {
        /// <summary>
        /// 参数名称
        /// </summary>
        public string ParameterName { get; set; }
    }
}
