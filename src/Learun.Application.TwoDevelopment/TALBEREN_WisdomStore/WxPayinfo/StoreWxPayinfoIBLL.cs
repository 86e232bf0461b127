using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店微信支付配置
    /// </summary>
    public interface StoreWxPayinfoIBLL
    {
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="queryJson">查询参数：MchId、APPMainId（或 AppMainId）、StoreCustomerId</param>
        IEnumerable<WxPayinfoEntity> GetList(string queryJson);
    }
}
