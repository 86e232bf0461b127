using Learun.DataBase.Repository;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户APP皮肤关联
    /// </summary>
    public class CommonAPPSkinLinkBLL
    {
        /// <summary>
        /// 按条件获取关联
        /// </summary>
        public IEnumerable<CommonAPPSkinLinkEntity> GetEntityByField(Expression<Func<CommonAPPSkinLinkEntity, bool>> condition)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(condition);
        }
    }
}
