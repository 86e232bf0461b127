using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题类型
    /// </summary>
    public partial class StoreSpecialTypeBLL : WisdomStoreBLL<SpecialTypeEntity>
    {
    }
}
