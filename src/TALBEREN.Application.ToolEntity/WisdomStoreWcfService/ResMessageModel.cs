using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResMessageModel
    /// </summary>
    public partial class ResMessageModel
    {
    }
}
