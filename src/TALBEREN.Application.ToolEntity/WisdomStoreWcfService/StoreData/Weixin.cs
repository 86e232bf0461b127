using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// Weixin
    /// </summary>
    public class Weixin
    {
    }
}
