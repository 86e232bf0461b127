/*
 * Looks up one customer role by primary key through a repository opened with the literal
 * connection name "WisdomStore", while the class's other part uses WisdomStoreDb.ConnName.
 */
using Learun.DataBase.Repository;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CustomerRoleBLL
    {
        /// <summary>
        /// 按主键取角色
        /// </summary>
        /// <param name="keyValue">角色ID</param>
        public CustomerRoleEntity GetEntity(string keyValue)
        {
            return new RepositoryFactory().BaseRepository("WisdomStore").FindEntity<CustomerRoleEntity>(keyValue);
        }
    }
}
