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
    /// 系统加价机制
    /// </summary>
    public partial class StoreCommonPriceAddBLL : WisdomStoreBLL<CommonPriceAddEntity>
    {
        /// <summary>
        /// 系统加价机制（有效的，按排序）
        /// </summary>
        public IEnumerable<ResCommonPriceAddEntity> GetResCommonPriceAddList(string queryJson)
        {
            return BaseRepository().FindList<CommonPriceAddEntity>(t => t.EnabledMark != 0).OrderBy(t => t.SortCode).Select(t =>
            {
                var model = new ResCommonPriceAddEntity();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }
    }
}
