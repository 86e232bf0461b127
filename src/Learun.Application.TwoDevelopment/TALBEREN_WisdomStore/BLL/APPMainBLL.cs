using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 小程序应用
    /// </summary>
    public partial class APPMainBLL : WisdomStoreBLL<APPMainEntity>
    {
    }
}
