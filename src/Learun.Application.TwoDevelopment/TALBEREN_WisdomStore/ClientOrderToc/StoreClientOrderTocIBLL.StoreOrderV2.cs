using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial interface StoreClientOrderTocIBLL
    {
        /// <summary>
        /// 新增商城订单及其明细
        /// </summary>
        void AddOrder(ClientOrderTocEntity entity, List<ClientOrderEntryTocEntity> entries);
    }
}
