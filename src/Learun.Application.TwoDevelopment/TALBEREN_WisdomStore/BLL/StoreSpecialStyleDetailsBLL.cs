using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式明细
    /// </summary>
    public partial class StoreSpecialStyleDetailsBLL : WisdomStoreBLL<SpecialStyleDetailsEntity>
    {
        /// <summary>
        /// 专题样式明细
        /// </summary>
        public new IEnumerable<ResSpecialStyleDetailsModel> GetWcfList(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResSpecialStyleDetailsModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
