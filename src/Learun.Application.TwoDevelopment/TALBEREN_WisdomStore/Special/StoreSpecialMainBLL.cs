using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题
    /// </summary>
    public partial class StoreSpecialMainBLL : WisdomStoreBLL<SpecialMainEntity>
    {
        /// <summary>
        /// 按条件获取专题
        /// </summary>
        /// <param name="queryJson">SpecialMainId（或 Id）、CustomerId</param>
        public SpecialMainEntity GetEntityByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string id = query.Value("SpecialMainId", "Id");
            if (id.IsEmpty())
                return null;
            var expression = LinqExtensions.True<SpecialMainEntity>()
                .And(t => t.SpecialMainId == id && t.DeleteMark != 1);
            string customerId = query.Value("CustomerId");
            if (customerId.IsNotEmpty())
                expression = expression.And(t => t.CustomerId.IsEmpty() || t.CustomerId == customerId);
            return BaseRepository().FindList(expression).FirstOrDefault();
        }

        /// <summary>
        /// 获取专题列表
        /// </summary>
        /// <param name="queryJson">EnabledMark、CategoryId、ActivityType、ChannelCode、SpecialMainId、CustomerId（为空时取总部的）</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<SpecialMainEntity> GetWcfList(string queryJson, Pagination pagination = null)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<SpecialMainEntity>(query, "EnabledMark", "CategoryId", "ActivityType", "ChannelCode", "SpecialMainId")
                .Owner(query, "CustomerId", "CustomerId")
                .And(t => t.DeleteMark != 1);
            var list = pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination);
            return list.OrderBy(t => t.SortCode).ToList();
        }
    }
}
