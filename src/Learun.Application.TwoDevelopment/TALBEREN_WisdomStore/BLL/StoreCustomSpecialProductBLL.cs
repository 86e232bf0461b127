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
    /// 自定义专题商品
    /// </summary>
    public partial class StoreCustomSpecialProductBLL : WisdomStoreBLL<CustomSpecialProductEntity>
    {
        /// <summary>
        /// 自定义专题的商品
        /// </summary>
        public IEnumerable<CustomSpecialProductEntity> GetSpecialProductList(string queryJson)
        {
            return GetList(queryJson);
        }
    }
}
