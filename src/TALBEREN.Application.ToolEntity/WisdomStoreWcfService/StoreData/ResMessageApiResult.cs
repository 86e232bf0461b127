using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消息服务结果
    /// </summary>
    public partial class ResMessageApiResult<T>
    {
    }
}
