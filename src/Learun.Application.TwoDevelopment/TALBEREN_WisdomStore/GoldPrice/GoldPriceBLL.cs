/*
 * Returns the current base price for each precious-metal kind, in display order.
 */
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 基础金价
    /// </summary>
    public partial class GoldPriceBLL
    {
        /// <summary>
        /// 各品种最新的基础金价，按排序号
        /// </summary>
        public IEnumerable<GoldPriceEntity> GetNewestList()
        {
            // All rows are loaded and grouped by GoldName, and each group keeps its latest quote.
            // For example, AU rows at 9:00 and 10:00 reduce to the 10:00 row. The survivors are
            // then sorted by SortCode, with null counted as 0.
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<GoldPriceEntity>()
                .GroupBy(t => t.GoldName).Select(g => g.OrderByDescending(t => t.CreateDate).First())
                .OrderBy(t => t.SortCode ?? 0).ToList();
        }
    }
}
