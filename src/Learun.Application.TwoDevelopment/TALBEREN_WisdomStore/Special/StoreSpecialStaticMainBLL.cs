/*
 * Reads creative activity templates. GetWcfList and GetEntityByQuery both build their filter
 * through Condition, so a list query and a single-template query with the same JSON apply the same
 * rules. The list form sorts by SortCode after the fetch and maps each row to
 * ResSpecialStaticMainModel.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 创意活动模板
    /// </summary>
    public class StoreSpecialStaticMainBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取模板列表
        /// </summary>
        /// <param name="queryJson">SpecialStaticMainId、ChannelCode、CategoryId、state（1 有效的）、CustomerId（为空时取总部的）</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResSpecialStaticMainModel> GetWcfList(string queryJson, Pagination pagination = null)
        {
            var expression = Condition(QueryJson.Parse(queryJson));
            // A null pagination returns every match; otherwise the repository returns one page,
            // which is then sorted by SortCode.
            var list = pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination);
            return list.OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResSpecialStaticMainModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }

        /// <summary>
        /// 按条件获取模板
        /// </summary>
        public SpecialStaticMainEntity GetEntityByQuery(string queryJson)
        {
            // Returns the first row the repository yields for the condition, with no ordering, or
            // null when none match.
            return BaseRepository().FindList(Condition(QueryJson.Parse(queryJson))).FirstOrDefault();
        }

        /// <summary>
        /// Combines equality filters on the three id keys, the CustomerId ownership filter from
        /// Owner, and DeleteMark other than 1.
        /// </summary>
        private static Expression<Func<SpecialStaticMainEntity, bool>> Condition(JObject query)
        {
            var expression = QueryJson.Where<SpecialStaticMainEntity>(query, "SpecialStaticMainId", "ChannelCode", "CategoryId")
                .Owner(query, "CustomerId", "CustomerId")
                .And(t => t.DeleteMark != 1);
            // state "1" also requires EnabledMark 1; other values add nothing.
            if (query.Value("state") == "1")
                expression = expression.And(t => t.EnabledMark == 1);
            return expression;
        }
    }
}
