using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商城（零售）订单明细
    /// </summary>
    public interface StoreClientOrderEntryTocIBLL
    {
        /// <summary>
        /// 按条件获取明细
        /// </summary>
        /// <param name="queryJson">查询参数：OrderId</param>
        IEnumerable<ClientOrderEntryTocEntity> GetOrderEntitiesByQuery(string queryJson);
    }
}
