using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResConfigDetailModel
    /// </summary>
    public partial class ResConfigDetailModel
    {
    }
}
