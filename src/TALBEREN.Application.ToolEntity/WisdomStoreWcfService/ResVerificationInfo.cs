using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 企业账号登陆结果（写入Token缓存）
    /// </summary>
    public class ResVerificationInfo
    {
        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 过期时间（秒）
        /// </summary>
        public int ExpireTime { get; set; }

        /// <summary>
        /// 失效时间
        /// </summary>
        public DateTime FailTime { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerEnCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 在线标识
        /// </summary>
        public string OnlineMark { get; set; }

        /// <summary>
        /// 授权审核标识
        /// </summary>
        public int? LicenseCheckMark { get; set; }

        /// <summary>
        /// 试用标识
        /// </summary>
        public int? PlusTestMark { get; set; }

        /// <summary>
        /// 企业版标识
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 是否管理员账户
        /// </summary>
        public bool IsCustomerAdmin { get; set; }

        /// <summary>
        /// 省
        /// </summary>
        public string Province { get; set; }

        /// <summary>
        /// 市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 区
        /// </summary>
        public string County { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 首页签名
        /// </summary>
        public string TempSign { get; set; }
    }
}
