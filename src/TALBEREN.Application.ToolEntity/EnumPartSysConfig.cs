using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 系统级配置
    /// </summary>
    public enum EnumPartSysConfig
    {
        /// <summary>
        /// 购买协议提示
        /// </summary>
        AppGoldAgreementMsg = 1,
    }
}
