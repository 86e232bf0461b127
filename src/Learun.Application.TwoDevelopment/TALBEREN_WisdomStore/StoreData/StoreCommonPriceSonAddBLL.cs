/*
 * Returns the child markup entries that match queryJson, sorted by SortCode and mapped into
 * ResCommonPriceSonAddEntity models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreCommonPriceSonAddBLL
    /// </summary>
    public partial class StoreCommonPriceSonAddBLL : StoreQueryBLL<CommonPriceSonAddEntity>
    {
        /// <summary>
        /// 公共加价体系子集列表（返回模型，按排序）
        /// </summary>
        public IEnumerable<ResCommonPriceSonAddEntity> GetResCommonPriceSonAddList(string queryJson)
        {
            // queryJson goes to GetList unchanged. The SortCode ordering runs in memory on
            // whatever GetList returns.
            return MapList<ResCommonPriceSonAddEntity>(GetList(queryJson).OrderBy(t => t.SortCode));
        }
}
}
