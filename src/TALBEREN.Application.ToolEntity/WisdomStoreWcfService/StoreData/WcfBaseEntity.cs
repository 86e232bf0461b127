using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ERP 接口请求基础参数
    /// </summary>
    public class WcfBaseEntity
    {
        /// <summary>
        /// 账号主键
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 设备类型
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// 登录标记
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public int Time { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string VerId { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        public string Sign { get; set; }
    }
}
