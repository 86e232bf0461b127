using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreSpecialStyleMain
    /// </summary>
    public partial class StoreSpecialStyleMainBLL : StoreModelBLL<SpecialStyleMainEntity, ResSpecialStyleMainModel>
    {
    }
}
