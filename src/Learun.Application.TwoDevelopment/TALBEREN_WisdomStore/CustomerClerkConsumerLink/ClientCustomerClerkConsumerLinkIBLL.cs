using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾问-会员关联
    /// </summary>
    public interface ClientCustomerClerkConsumerLinkIBLL
    {
        /// <summary>
        /// 关联列表（接口）
        /// </summary>
        IEnumerable<ResClerkConsumerLinkModel> GetWcfPageList(Pagination pagination, string queryJson);
        /// <summary>
        /// 保存关联（主键为空新增）
        /// </summary>
        void SaveEntity(string keyValue, CustomerClerkConsumerLinkEntity entity);
    }
}
