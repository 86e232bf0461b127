using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者支付记录
    /// </summary>
    public partial interface StoreConsumerPayLogIBLL
    {
        /// <summary>
        /// 获取支付记录
        /// </summary>
        /// <param name="queryJson">查询参数：PayLogId、PayLogNo、OrderId、OrderNo、OutTradeNo（即订单号）、CustomerId、PayMark</param>
        IEnumerable<ConsumerPayLogEntity> GetList(string queryJson);
        /// <summary>
        /// 保存支付记录：主键为空时新增，否则修改
        /// </summary>
        void SaveEntity(string keyValue, ConsumerPayLogEntity entity);
    }
}
