/*
 * Returns creative-template detail rows that are not deleted, filtered by the given query keys,
 * optionally limited to enabled rows and ordered by SortCode.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 创意活动模板详情
    /// </summary>
    public class StoreSpecialStaticDetailsBLL
    {
        /// <summary>
        /// 获取模板详情
        /// </summary>
        /// <param name="queryJson">SpecialStaticMainId、DataCategoryId、EnabledMark、state（1 有效的）</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<SpecialStaticDetailsEntity> GetWcfList(string queryJson, Pagination pagination = null)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<SpecialStaticDetailsEntity>(query, "SpecialStaticMainId", "DataCategoryId", "EnabledMark").And(t => t.DeleteMark != 1);
            // Only the text "1" adds the enabled filter; any other state value is ignored.
            if (query.Value("state") == "1")
                expression = expression.And(t => t.EnabledMark == 1);
            var list = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            // Sorting by SortCode is done after the fetch, so with paging it orders the rows
            // within the fetched page only.
            return list.OrderBy(t => t.SortCode).ToList();
        }
    }
}
