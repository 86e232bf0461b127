using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResVerifyClerkConfigModel
    /// </summary>
    public partial class ResVerifyClerkConfigModel
    {
    }
}
