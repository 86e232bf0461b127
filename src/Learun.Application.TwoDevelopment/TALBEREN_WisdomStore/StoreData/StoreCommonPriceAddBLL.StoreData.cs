using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreCommonPriceAddBLL
    /// </summary>
    public partial class StoreCommonPriceAddBLL : StoreQueryBLL<CommonPriceAddEntity>
    {
            /// <summary>
        /// 公共加价体系列表（返回模型，按排序）
        /// </summary>
        public IEnumerable<ResCommonPriceAddEntity> GetResCommonPriceAddList(string queryJson)
        {
            return MapList<ResCommonPriceAddEntity>(GetList(queryJson).OrderBy(t => t.SortCode));
        }
}
}
