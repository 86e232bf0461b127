using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinDetailBLL
    /// </summary>
    public class CommonAPPSkinDetailBLL : StoreQueryBLL<CommonAPPSkinDetailEntity>
    {
            /// <summary>
        /// APP 皮肤明细
        /// </summary>
        public IEnumerable<ResCommonAPPSkinDetail> GetResAPPSkins(Pagination pagination, string queryJson)
        {
            return MapList<ResCommonAPPSkinDetail>(GetWcfPageList(queryJson, pagination));
        }
}
}
