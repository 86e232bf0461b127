/*
 * Returns special styles that are not deleted, filtered by ChannelId and StyleMainId, or limited
 * to the style used by a given special topic, then ordered by SortCode and mapped to response
 * models.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式
    /// </summary>
    public partial class StoreSpecialStyleMainBLL
    {
        /// <summary>
        /// 获取样式列表
        /// </summary>
        /// <param name="queryJson">ChannelId、StyleMainId、SpecialMainId（取该专题所用的样式）</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResSpecialStyleMainModel> GetWcfList(string queryJson, Pagination pagination = null)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<SpecialStyleMainEntity>(query, "ChannelId", "StyleMainId").And(t => t.DeleteMark != 1);
            // SpecialMainId loads that topic and filters on its StyleMainId.
            string specialMainId = query.Value("SpecialMainId");
            if (specialMainId.IsNotEmpty())
            {
                // If no topic has that id, styleMainId is null and the filter still applies with a
                // null value rather than being dropped.
                string styleMainId = db.FindEntity<SpecialMainEntity>(specialMainId)?.StyleMainId;
                expression = expression.And(t => t.StyleMainId == styleMainId);
            }
            var list = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            // SortCode ordering is applied to the fetched rows, so with paging it orders within
            // the page.
            return list.OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResSpecialStyleMainModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
