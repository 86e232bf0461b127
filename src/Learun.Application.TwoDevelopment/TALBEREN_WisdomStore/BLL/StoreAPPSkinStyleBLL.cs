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
    /// APP皮肤样式
    /// </summary>
    public partial class StoreAPPSkinStyleBLL : WisdomStoreBLL<APPSkinStyleEntity>
    {
        /// <summary>
        /// 皮肤的样式
        /// </summary>
        public IEnumerable<ResAPPSkinStyleList> GetAPPSkinStyleModels(string queryJson)
        {
            return GetList(queryJson).Select(t =>
            {
                var model = new ResAPPSkinStyleList();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
