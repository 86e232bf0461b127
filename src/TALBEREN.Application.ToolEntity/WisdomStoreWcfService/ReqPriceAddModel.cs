using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 附加费（金价）请求
    /// </summary>
    public partial class ReqPriceAddModel
    {
    }
}
