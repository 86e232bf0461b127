using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// PlusTag
    /// </summary>
    public partial class PlusTag
    {
    }
}
