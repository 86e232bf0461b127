using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreGroupConfigBLL
    /// </summary>
    public class StoreGroupConfigBLL : StoreQueryBLL<GroupConfigEntity>
    {
        /// <summary>
        /// 客户所在品牌组是否固定了该配置（固定则客户不可修改）
        /// </summary>
        /// <param name="customerId">客户</param>
        /// <param name="configType">配置类别（2 价格体系）</param>
        /// <param name="dataId">配置对象（价格体系主键）</param>
        public bool IsUserEditConfig(string customerId, int configType, string dataId)
        {
            if (customerId.IsEmpty() || dataId.IsEmpty())
            {
                return false;
            }
            return GetList(new { CustomerId = customerId, ConfigType = configType, DataId = dataId }.ToJson()).Any();
        }
}
}
