using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员优惠券
    /// </summary>
    public partial class StoreCouponBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 会员的优惠券
        /// </summary>
        /// <param name="pagination">分页（可空）</param>
        /// <param name="queryJson">查询参数：keyword（优惠券ID，逗号分隔）、consumerMainId</param>
        public IEnumerable<CouponEntity> GetPageList(Pagination pagination, string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var ids = ((string)query["keyword"] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            string consumerMainId = (string)query["consumerMainId"];
            var expression = LinqExtensions.True<CouponEntity>().And(t => t.DeleteMark != 1);
            if (ids.Count > 0)
            {
                expression = expression.And(t => ids.Contains(t.CouponId));
            }
            if (consumerMainId.IsNotEmpty())
            {
                expression = expression.And(t => t.ConsumerMainId == consumerMainId);
            }
            return pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination);
        }

        /// <summary>
        /// 会员领取的优惠券（按优惠券配置）
        /// </summary>
        /// <param name="queryJson">查询参数：couponConfigId（逗号分隔）、consumerMainId</param>
        public IEnumerable<CouponEntity> GetList(string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var configIds = ((string)query["couponConfigId"] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            string consumerMainId = (string)query["consumerMainId"];
            return BaseRepository().FindList<CouponEntity>(t => t.ConsumerMainId == consumerMainId && t.DeleteMark != 1)
                .Where(t => configIds.Count == 0 || configIds.Contains(t.CouponConfigId)).ToList();
        }

        /// <summary>
        /// 使用优惠券：优惠券置为已使用，记下订单用券
        /// </summary>
        public void UseCoupons(List<CouponEntity> coupons, List<OrderCouponEntity> orderCoupons)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                db.Update(coupons);
                db.Insert(orderCoupons);
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
        }
    }
}
