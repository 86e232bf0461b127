/*
 * Checks group-level configuration for a store. Both methods look only at enabled, non-deleted
 * GroupConfigEntity rows for the given store.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 集团定制配置
    /// </summary>
    public partial class StoreGroupConfigBLL
    {
        /// <summary>
        /// 门店的该类配置是否由集团定制（定制后门店不可修改）
        /// </summary>
        /// <param name="customerId">门店客户ID</param>
        /// <param name="configType">配置类型（1 品牌定制）</param>
        /// <param name="dataId">数据ID（为空时不限）</param>
        public bool IsUserEditConfig(string customerId, int configType, string dataId)
        {
            // Returns true when a matching config exists. An empty dataId accepts any config of
            // the type, and a config with an empty DataId covers every data id. For example,
            // dataId "X" matches configs with DataId "X" or with no DataId.
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName)
                .FindList<GroupConfigEntity>(t => t.CustomerId == customerId && t.ConfigType == configType && t.EnabledMark == 1 && t.DeleteMark != 1)
                .Any(t => dataId.IsEmpty() || t.DataId.IsEmpty() || t.DataId == dataId);
        }

        /// <summary>
        /// 门店是否有集团定制配置
        /// </summary>
        public bool IsGroupUser(string customerId)
        {
            // Returns true when the store has at least one active config of any type.
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName)
                .FindList<GroupConfigEntity>(t => t.CustomerId == customerId && t.EnabledMark == 1 && t.DeleteMark != 1)
                .Any();
        }
    }
}
