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
    /// APP皮肤明细
    /// </summary>
    public partial class CommonAPPSkinDetailBLL : WisdomStoreBLL<CommonAPPSkinDetailEntity>
    {
        /// <summary>
        /// 皮肤的全部明细
        /// </summary>
        public IEnumerable<CommonAPPSkinDetailEntity> GetListByAPPSkinId(string appSkinId)
        {
            return BaseRepository().FindList<CommonAPPSkinDetailEntity>(t => t.APPSkinId == appSkinId).ToList();
        }
    }
}
