using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductExpandMainEntity
    /// </summary>
    public class ResProductExpandMainEntity
    {
    }
}
