using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 皮肤参数设置
    /// </summary>
    public partial class StoreSkinParamSettingBLL : WisdomStoreBLL<SkinParamSettingEntity>
    {
    }
}
