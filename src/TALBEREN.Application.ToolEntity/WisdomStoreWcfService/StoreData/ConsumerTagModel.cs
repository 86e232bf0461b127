using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ConsumerTagModel
    /// </summary>
    public class ConsumerTagModel
    {
    }
}
