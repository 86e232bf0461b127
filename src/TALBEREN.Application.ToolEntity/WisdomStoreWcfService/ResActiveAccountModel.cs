using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActiveAccountModel
    /// </summary>
    public partial class ResActiveAccountModel
    {
    }
}
