using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店皮肤关联
    /// </summary>
    public partial class CommonAPPSkinLinkBLL : WisdomStoreBLL<CommonAPPSkinLinkEntity>
    {
        /// <summary>
        /// 按条件取列表
        /// </summary>
        public IEnumerable<CommonAPPSkinLinkEntity> GetEntityByField(Expression<Func<CommonAPPSkinLinkEntity, bool>> condition)
        {
            return GetEntitysByField(condition);
        }
    }
}
