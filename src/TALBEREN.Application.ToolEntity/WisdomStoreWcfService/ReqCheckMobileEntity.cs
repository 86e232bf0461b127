using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 短信验证
    /// </summary>
    public class ReqCheckMobileEntity
    {
        /// <summary>
        /// 短信模板
        /// </summary>
        public string VerifyType { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public string Code { get; set; }
    }
}
