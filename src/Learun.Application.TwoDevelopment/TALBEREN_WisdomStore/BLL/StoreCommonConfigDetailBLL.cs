using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 公共配置明细
    /// </summary>
    public partial class StoreCommonConfigDetailBLL : WisdomStoreBLL<CommonConfigDetailEntity>
    {
    }
}
