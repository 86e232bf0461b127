using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP版本
    /// </summary>
    public partial class CommonAppUniVersionBLL : WisdomStoreBLL<CommonAppUniVersionEntity>
    {
    }
}
