using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品库存
    /// </summary>
    public partial class ResProductStockList
    {
    }
}
