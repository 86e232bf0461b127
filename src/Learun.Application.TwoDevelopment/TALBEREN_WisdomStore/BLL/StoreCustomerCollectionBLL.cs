using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾客收藏
    /// </summary>
    public partial class StoreCustomerCollectionBLL : WisdomStoreBLL<CustomerCollectionEntity>
    {
    }
}
