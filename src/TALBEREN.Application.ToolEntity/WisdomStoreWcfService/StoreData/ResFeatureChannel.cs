using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResFeatureChannel
    /// </summary>
    public partial class ResFeatureChannel
    {
    }
}
