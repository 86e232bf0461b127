using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式
    /// </summary>
    public partial class StoreSpecialStyleMainBLL : WisdomStoreBLL<SpecialStyleMainEntity>
    {
        /// <summary>
        /// 专题样式
        /// </summary>
        public new IEnumerable<ResSpecialStyleMainModel> GetWcfList(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResSpecialStyleMainModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
