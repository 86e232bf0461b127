using System;
using System.Collections.Generic;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreActiveAccount
    /// </summary>
    public interface StoreActiveAccountIBLL
    {
    }
}
