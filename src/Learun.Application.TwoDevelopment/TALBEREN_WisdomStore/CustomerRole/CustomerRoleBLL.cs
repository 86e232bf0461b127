using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户角色
    /// </summary>
    public partial class CustomerRoleBLL : WisdomStoreBLL<CustomerRoleEntity>
    {
        /// <summary>
        /// 客户角色：CustomerId、ChannelId
        /// </summary>
        public IEnumerable<CustomerRoleEntity> GetResCustomerRoles(string queryJson)
        {
            var q = new QueryParam(queryJson);
            IEnumerable<CustomerRoleEntity> list = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<CustomerRoleEntity>();
            string customerId = q.Get("CustomerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string channelId = q.Get("ChannelId");
            if (channelId != null) list = list.Where(t => t.ChannelId == channelId);
            return list.ToList();
        }
    }
}
