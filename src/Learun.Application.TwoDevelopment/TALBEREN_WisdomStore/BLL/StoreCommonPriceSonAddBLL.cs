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
    /// 系统加价机制子集
    /// </summary>
    public partial class StoreCommonPriceSonAddBLL : WisdomStoreBLL<CommonPriceSonAddEntity>
    {
        /// <summary>
        /// 系统加价机制子集（按排序）
        /// </summary>
        public IEnumerable<ResCommonPriceSonAddEntity> GetResCommonPriceSonAddList(string queryJson)
        {
            return GetList(queryJson).OrderBy(t => t.SortCode).Select(t =>
            {
                var model = new ResCommonPriceSonAddEntity();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }
    }
}
