using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 钻石会员验证结果
    /// </summary>
    public partial class ResVerificationInfo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerEnCode { get; set; }
        /// <summary>
        /// 登录标识
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// 是否验证授权库存 1=是，2=否
        /// </summary>
        public int? LicenseCheckMark { get; set; }
        /// <summary>
        /// 是否试验钻石 1=正常，2=试验
        /// </summary>
        public int? PlusTestMark { get; set; }
        /// <summary>
        /// 是否授权普通会员购买 1=是，2=否
        /// </summary>
        public int? PlusMark { get; set; }
        /// <summary>
        /// 令牌
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// 有效期（秒）
        /// </summary>
        public int? ExpireTime { get; set; }
        /// <summary>
        /// 失效时间
        /// </summary>
        public DateTime? FailTime { get; set; }
        /// <summary>
        /// 测试签名
        /// </summary>
        public string TempSign { get; set; }
    }
}
