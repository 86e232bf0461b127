using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreCommonConfigDetail
    /// </summary>
    public partial class StoreCommonConfigDetailBLL : StoreModelBLL<CommonConfigDetailEntity, ResConfigDetailModel>
    {
    }
}
