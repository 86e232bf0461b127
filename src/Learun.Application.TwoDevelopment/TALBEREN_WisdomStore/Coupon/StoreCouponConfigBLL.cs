/*
 * Reads coupon denomination configurations by activity, by coupon or by a comma-separated id set,
 * excluding deleted rows. It also offers a mapped, oldest-first view of the same query for
 * responses.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 卡券面额配置
    /// </summary>
    public class StoreCouponConfigBLL
    {
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="queryJson">activityCenterId、couponMainId、configIds（逗号分隔）</param>
        public IEnumerable<CouponConfigEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // Builds one predicate from the query's filters plus the DeleteMark check, so the
            // repository runs it as a single FindList.
            var expression = LinqExtensions.True<CouponConfigEntity>()
                .Equal(query, "activityCenterId", "ActivityCenterId")
                .Equal(query, "couponMainId", "CouponMainId")
                .In(query, "configIds", "CouponConfigId")
                .And(t => t.DeleteMark != 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression).ToList();
        }

        /// <summary>
        /// 卡券的面额配置
        /// </summary>
        /// <param name="queryJson">couponMainId</param>
        public IEnumerable<ResActivityCouponConfigModel> GetCouponConfigList(string queryJson)
        {
            // Reuses GetList, sorts by CreateDate ascending, then maps each entity into a fresh
            // response model.
            return GetList(queryJson).OrderBy(t => t.CreateDate).Select(t =>
            {
                var res = new ResActivityCouponConfigModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
