using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqV1GetMemberDetailModel
    /// </summary>
    public class ReqV1GetMemberDetailModel
    {
    }
}
