using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题明细
    /// </summary>
    public partial class StoreSpecialDetailsBLL : WisdomStoreBLL<SpecialDetailsEntity>
    {
    }
}
