using Learun.DataBase.Repository;
using Learun.Util;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户角色权限详情
    /// </summary>
    public class CustomerRoleDetailBLL
    {
        /// <summary>
        /// 获取详情
        /// </summary>
        public CustomerRoleDetailEntity GetEntity(string keyValue)
        {
            if (keyValue.IsEmpty())
                return null;
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindEntity<CustomerRoleDetailEntity>(keyValue);
        }
    }
}
