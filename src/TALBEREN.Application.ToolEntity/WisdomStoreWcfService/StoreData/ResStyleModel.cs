using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResStyleModel
    /// </summary>
    public partial class ResStyleModel
    {
    }
}
