/*
 * Returns special-style detail rows that are not deleted, filtered by ChannelId, StyleMainId and
 * DataCategory and mapped to response models.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式详情
    /// </summary>
    public partial class StoreSpecialStyleDetailsBLL
    {
        /// <summary>
        /// 获取样式详情列表
        /// </summary>
        /// <param name="queryJson">ChannelId、StyleMainId、DataCategory</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResSpecialStyleDetailsModel> GetWcfList(string queryJson, Pagination pagination = null)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<SpecialStyleDetailsEntity>(query, "ChannelId", "StyleMainId", "DataCategory").And(t => t.DeleteMark != 1);
            // A null pagination fetches all matches; otherwise one page is fetched.
            var list = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            // The SortCode ordering happens after the fetch, so it orders within the page, and
            // each row is then copied into a ResSpecialStyleDetailsModel.
            return list.OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResSpecialStyleDetailsModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
