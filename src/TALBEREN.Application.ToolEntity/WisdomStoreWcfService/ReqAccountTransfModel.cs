using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 转让账号获取账户数据
    /// </summary>
    public class ReqAccountTransfModel
    {
        /// <summary>
        /// 方案名称
        /// </summary>
        public string SaveName { get; set; }

        /// <summary>
        /// 是否全部账号
        /// </summary>
        public bool IsAll { get; set; }

        /// <summary>
        /// 账号
        /// </summary>
        public List<string> LoginNames { get; set; }
    }
}
