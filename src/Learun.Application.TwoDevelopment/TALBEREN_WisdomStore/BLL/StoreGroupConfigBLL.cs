using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 分组配置
    /// </summary>
    public partial class StoreGroupConfigBLL : WisdomStoreBLL<GroupConfigEntity>
    {
        /// <summary>
        /// 客户是否单独配置过该项（分组配置中有客户自己的记录）
        /// </summary>
        /// <param name="customerId">客户ID</param>
        /// <param name="configType">配置类型（2商城搜索）</param>
        /// <param name="dataId">配置数据ID（如加价品类ID）</param>
        public bool IsUserEditConfig(string customerId, int configType, string dataId)
        {
            return BaseRepository().FindList<GroupConfigEntity>(t => t.CustomerId == customerId && t.ConfigType == configType && t.DataId == dataId).Any();
        }
    }
}
