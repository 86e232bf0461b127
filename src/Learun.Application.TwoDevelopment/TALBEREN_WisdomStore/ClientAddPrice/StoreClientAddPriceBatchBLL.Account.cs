/*
 * Hides the base GetList and returns the same rows ordered by SortCode; rows with a null SortCode
 * come first, because LINQ orders null before any value.
 */
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户成色加价区间（旧版）
    /// </summary>
    public partial class StoreClientAddPriceBatchBLL
    {
        /// <summary>
        /// 获取加价区间（按排序码）
        /// </summary>
        /// <param name="queryJson">查询参数（字段按同名属性过滤，ClientAddPriceIds 为逗号分隔的集合）</param>
        public new IEnumerable<ClientAddPriceBatchEntity> GetList(string queryJson)
        {
            return base.GetList(queryJson).OrderBy(t => t.SortCode).ToList();
        }
    }
}
