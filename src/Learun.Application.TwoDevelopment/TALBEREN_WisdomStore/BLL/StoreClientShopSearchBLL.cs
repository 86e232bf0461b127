using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户商城搜索配置
    /// </summary>
    public partial class StoreClientShopSearchBLL : WisdomStoreBLL<ClientShopSearchEntity>
    {
    }
}
