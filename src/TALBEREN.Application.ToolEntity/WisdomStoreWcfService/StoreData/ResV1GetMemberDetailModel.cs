using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResV1GetMemberDetailModel
    /// </summary>
    public class ResV1GetMemberDetailModel
    {
    }
}
