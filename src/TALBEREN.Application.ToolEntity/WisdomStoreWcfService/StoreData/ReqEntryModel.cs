using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqEntryModel
    /// </summary>
    public partial class ReqEntryModel
    {
    }
}
