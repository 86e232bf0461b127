/*
 * Returns feedback categories, optionally filtered by categoryState, ordered by SortCode. The
 * whole table is loaded and filtered in memory.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 反馈分类
    /// </summary>
    public class CommonFeedbackCategoryBLL : CommonFeedbackCategoryIBLL
    {
        /// <summary>
        /// 反馈分类：categoryState；按排序号
        /// </summary>
        public IEnumerable<FeedbackCategoryEntity> GetList(string queryJson)
        {
            var q = new QueryParam(queryJson);
            IEnumerable<FeedbackCategoryEntity> list = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<FeedbackCategoryEntity>();
            int? state = q.GetInt("categoryState");
            // A null CategoryState counts as 1, so categoryState=1 also matches categories with no
            // state stored.
            if (state != null) list = list.Where(t => (t.CategoryState ?? 1) == state);
            // A missing SortCode sorts as 0, which places it among the first items.
            return list.OrderBy(t => t.SortCode ?? 0).ToList();
        }
    }
}
