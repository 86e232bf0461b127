using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP皮肤关联
    /// </summary>
    public partial class CommonAPPSkinLinkBLL : WisdomStoreBLL<CommonAPPSkinLinkEntity>
    {
    }
}
