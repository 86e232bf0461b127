using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// WeChatThirdPartyService
    /// </summary>
    public class WeChatThirdPartyService
    {
    }
}
