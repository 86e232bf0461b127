using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 价格标识
    /// </summary>
    public enum EnumPlusMark
    {
        /// <summary>
        /// 不计价
        /// </summary>
        NoPriceMark = 0,

        /// <summary>
        /// 计价
        /// </summary>
        PriceMark = 1,
    }
}
