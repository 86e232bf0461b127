using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialTypeModel
    /// </summary>
    public partial class ResSpecialTypeModel
    {
    }
}
