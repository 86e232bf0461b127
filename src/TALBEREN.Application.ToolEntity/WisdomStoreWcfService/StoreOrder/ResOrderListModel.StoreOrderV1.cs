using System;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResOrderListModel
    {
    }
}
