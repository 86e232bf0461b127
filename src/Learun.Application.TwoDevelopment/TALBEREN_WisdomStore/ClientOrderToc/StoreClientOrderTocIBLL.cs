using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商城（零售）订单
    /// </summary>
    public partial interface StoreClientOrderTocIBLL
    {
        /// <summary>
        /// 单个订单（可限定门店客户与会员）
        /// </summary>
        ClientOrderTocEntity GetOrder(string orderId, string customerId = null, string uniqueId = null);
        /// <summary>
        /// 保存订单状态
        /// </summary>
        void EnabledOrder(ClientOrderTocEntity entity);
        /// <summary>
        /// 批量保存订单与明细
        /// </summary>
        void SaveBatchStoreOrderToc(List<ClientOrderTocEntity> entities, List<ClientOrderEntryTocEntity> entries, bool deleteEntries);
    }
}
