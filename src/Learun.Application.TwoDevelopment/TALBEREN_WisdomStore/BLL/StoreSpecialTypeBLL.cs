using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题类型
    /// </summary>
    public partial class StoreSpecialTypeBLL : WisdomStoreBLL<SpecialTypeEntity>
    {
        /// <summary>
        /// 专题类型
        /// </summary>
        public new IEnumerable<ResSpecialTypeModel> GetWcfList(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResSpecialTypeModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
