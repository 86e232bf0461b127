using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreSpecialTypeBLL
    /// </summary>
    public partial class StoreSpecialTypeBLL : StoreModelBLL<SpecialTypeEntity, ResSpecialTypeModel>
    {
    }
}
