using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialStyleDetailsModel
    /// </summary>
    public partial class ResSpecialStyleDetailsModel
    {
    }
}
