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
    /// 款式扩展
    /// </summary>
    public partial class StoreProductExpandMainBLL : WisdomStoreBLL<ProductExpandMainEntity>
    {
        /// <summary>
        /// 商品的款式扩展（分页；queryJson：productId）
        /// </summary>
        public IEnumerable<ResProductExpandMainEntity> GetExpandPageList(Pagination pagination, string queryJson)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResProductExpandMainEntity();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }
    }
}
