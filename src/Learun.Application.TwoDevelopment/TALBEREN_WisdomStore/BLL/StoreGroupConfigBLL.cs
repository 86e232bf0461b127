using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 分组配置
    /// </summary>
    public partial class StoreGroupConfigBLL : WisdomStoreBLL<GroupConfigEntity>
    {
    }
}
