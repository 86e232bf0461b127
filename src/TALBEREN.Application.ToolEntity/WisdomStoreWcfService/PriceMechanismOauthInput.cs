using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 价格机制授权参数（价格机制详情的基类）
    /// </summary>
    public partial class PriceMechanismOauthInput
    {
    }
}
