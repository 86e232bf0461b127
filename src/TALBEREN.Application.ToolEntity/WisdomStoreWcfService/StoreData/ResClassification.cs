using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResClassification
    /// </summary>
    public partial class ResClassification
    {
    }
}
