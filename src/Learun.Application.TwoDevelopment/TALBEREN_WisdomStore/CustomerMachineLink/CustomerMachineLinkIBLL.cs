using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店与设备的关联
    /// </summary>
    public interface CustomerMachineLinkIBLL
    {
        /// <summary>
        /// 获取关联列表
        /// </summary>
        /// <param name="queryJson">查询参数：StoreCustomerId、MachineId、CategoryId、EnabledMark</param>
        IEnumerable<CustomerMachineLinkEntity> GetList(string queryJson);
    }
}
