using Learun.DataBase.Repository;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店与设备的关联
    /// </summary>
    public partial class CustomerMachineLinkBLL
    {
        /// <summary>
        /// 按条件获取关联
        /// </summary>
        public IEnumerable<CustomerMachineLinkEntity> GetEntitysByField(Expression<Func<CustomerMachineLinkEntity, bool>> condition)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(condition);
        }
    }
}
