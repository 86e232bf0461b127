using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreCustomSpecialProductBLL
    /// </summary>
    public class StoreCustomSpecialProductBLL : StoreQueryBLL<CustomSpecialProductEntity>
    {
        /// <summary>
        /// 专题产品
        /// </summary>
        public IEnumerable<CustomSpecialProductEntity> GetSpecialProductList(string queryJson)
        {
            return GetList(queryJson);
        }
}
}
