/*
 * Lists and reads mall notices for stores. The list query always drops deleted notices and can
 * narrow by customer. On request it keeps only enabled notices that are either not date-limited or
 * inside their display window. Results are mapped to the service response type and are paged when
 * a pagination is given.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商家商城公告
    /// </summary>
    public class StoreClientNoticeBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取公告列表（未删除；DateMark=1 时只取当前在显示期内的）
        /// </summary>
        /// <param name="queryJson">CustomerId、DateMark</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResClientNotice> GetClientNotices(string queryJson, Pagination pagination)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = LinqExtensions.True<ClientNoticeEntity>()
                .Equal(query, "CustomerId", "StoreCustomerId")
                .And(t => t.DeleteMark != 1);
            if (query.Value("DateMark") == "1")
            {
                DateTime now = DateTime.Now;
                // Example: a notice with DateMark 1, start day 1 and end day 10 shows on day 5 but
                // not on day 11; both ends are inclusive.
                expression = expression.And(t => t.EnabledMark == 1 && (t.DateMark != 1 || (t.StartDate <= now && now <= t.EndDate)));
            }
            // With no sort column given, paging sorts by SortCode ascending.
            if (pagination != null && pagination.sidx.IsEmpty())
            {
                pagination.sidx = "SortCode";
                pagination.sord = "asc";
            }
            // A null pagination returns every match unpaged.
            var list = pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination);
            return list.Select(t =>
            {
                var res = new ResClientNotice();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }

        /// <summary>
        /// 获取公告
        /// </summary>
        public ClientNoticeEntity GetEntity(string keyValue)
        {
            return BaseRepository().FindEntity<ClientNoticeEntity>(keyValue);
        }
    }
}
