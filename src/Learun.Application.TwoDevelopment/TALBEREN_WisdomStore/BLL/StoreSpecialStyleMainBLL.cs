using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式
    /// </summary>
    public partial class StoreSpecialStyleMainBLL : WisdomStoreBLL<SpecialStyleMainEntity>
    {
    }
}
