using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinBLL
    /// </summary>
    public class CommonAPPSkinBLL : StoreQueryBLL<CommonAPPSkinEntity>
    {
            /// <summary>
        /// 客户的 APP 皮肤
        /// </summary>
        public IEnumerable<ResCommonAPPSkin> GetCustomerAPPSkin(string queryJson)
        {
            return MapList<ResCommonAPPSkin>(GetList(queryJson));
        }

        /// <summary>
        /// 系统 APP 皮肤
        /// </summary>
        public IEnumerable<ResCommonAPPSkin> GetSysAPPSkins(string queryJson, Pagination pagination)
        {
            return MapList<ResCommonAPPSkin>(GetWcfPageList(queryJson, pagination));
        }
}
}
