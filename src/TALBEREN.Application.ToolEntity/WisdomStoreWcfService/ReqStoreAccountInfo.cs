using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店客户端账号信息
    /// </summary>
    public class ReqStoreAccountInfo
    {
        /// <summary>
        /// 门店账号编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginName { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string LoginPassword { get; set; }

        /// <summary>
        /// 设备类型
        /// </summary>
        public int Device { get; set; }

        /// <summary>
        /// 设备码
        /// </summary>
        public string MachineCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 门店数据设置
        /// </summary>
        public string Attributes { get; set; }
    }
}
