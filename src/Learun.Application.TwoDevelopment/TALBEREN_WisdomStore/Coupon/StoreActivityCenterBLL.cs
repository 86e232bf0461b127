/*
 * Reads offline activity-center records from the wisdom-store database, either one by key or a
 * filtered, optionally paged list mapped to response models. Each call opens its own repository on
 * WisdomStoreDb.ConnName, so nothing is shared between calls.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 线下活动
    /// </summary>
    public class StoreActivityCenterBLL
    {
        /// <summary>
        /// 获取活动
        /// </summary>
        public ActivityCenterEntity GetEntity(string keyValue)
        {
            // An empty key returns null without touching the database.
            if (keyValue.IsEmpty())
                return null;
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindEntity<ActivityCenterEntity>(keyValue);
        }

        /// <summary>
        /// 门店的活动
        /// </summary>
        /// <param name="queryJson">customerId、activityCenterId、searchString（活动名称）</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResActiveCenterModel> GetActiveCenterPageList(string queryJson, Pagination pagination)
        {
            var query = QueryJson.Parse(queryJson);
            string search = query.Value("searchString");
            // Starts from an always-true predicate, adds the customer and activity-center filters
            // taken from the query, then excludes rows whose DeleteMark is 1.
            var expression = LinqExtensions.True<ActivityCenterEntity>()
                .Equal(query, "customerId", "CustomerId")
                .Equal(query, "activityCenterId", "ActivityCenterId")
                .And(t => t.DeleteMark != 1);
            // Only a non-empty search adds the name condition, and the null check on ActiveName
            // keeps rows without a name from reaching Contains.
            if (search.IsNotEmpty())
                expression = expression.And(t => t.ActiveName != null && t.ActiveName.Contains(search));
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            // A null pagination returns every matching row; otherwise the repository pages the
            // query.
            var list = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            return list.Select(t =>
            {
                var res = new ResActiveCenterModel();
                // Mapper fills a fresh model from each entity, and ToList runs the projection once
                // so the caller gets a materialized list.
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
