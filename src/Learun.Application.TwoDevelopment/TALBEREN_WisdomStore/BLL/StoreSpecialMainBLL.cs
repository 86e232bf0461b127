using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题
    /// </summary>
    public partial class StoreSpecialMainBLL : WisdomStoreBLL<SpecialMainEntity>
    {
    }
}
