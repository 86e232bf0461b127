using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店客户端账号（新增/修改）
    /// </summary>
    public class ReqCustomerRegister
    {
        /// <summary>
        /// 门店账号ID（为空新增）
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginName { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string LoginPassword { get; set; }

        /// <summary>
        /// 管理员密码
        /// </summary>
        public string ManaPassword { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
