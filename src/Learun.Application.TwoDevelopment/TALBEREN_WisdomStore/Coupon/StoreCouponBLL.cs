/*
 * Reads and writes member coupons. GetPageList filters undeleted coupons in memory and pages them.
 * SaveBatch inserts claim logs and issued coupons together. UseCoupons updates coupon states and
 * records the coupons an order used. Both writers run in one transaction and roll back and rethrow
 * on any exception.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员优惠券
    /// </summary>
    public partial class StoreCouponBLL
    {
        /// <summary>
        /// Opens a new repository on the wisdom-store connection on each call.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 优惠券：couponIds（逗号分隔）、consumerMainId、couponConfigId
        /// </summary>
        public IEnumerable<CouponEntity> GetPageList(Pagination pagination, string queryJson)
        {
            var q = new QueryParam(queryJson);
            // Only the DeleteMark condition runs in the repository; the later filters narrow this
            // sequence in memory.
            IEnumerable<CouponEntity> list = BaseRepository().FindList<CouponEntity>(t => t.DeleteMark != 1);
            var couponIds = q.GetList("couponIds");
            // A null list from the query skips this filter, and the member and configuration
            // filters below work the same way.
            if (couponIds != null) list = list.Where(t => couponIds.Contains(t.CouponId));
            string consumerMainId = q.Get("consumerMainId");
            if (consumerMainId != null) list = list.Where(t => t.ConsumerMainId == consumerMainId);
            string configId = q.Get("couponConfigId");
            if (configId != null) list = list.Where(t => t.CouponConfigId == configId);
            // Paging happens after all filters, so page counts reflect the filtered set.
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 保存领取记录与发放的优惠券
        /// </summary>
        public void SaveBatch(List<CouponLogEntity> couponLogEntitys, List<CouponEntity> couponEntitys)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                // Logs are inserted before coupons, and a failure in either list undoes both.
                couponLogEntitys.ForEach(t => db.Insert(t));
                couponEntitys.ForEach(t => db.Insert(t));
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 改写优惠券状态，并记录订单使用的优惠券
        /// </summary>
        public void UseCoupons(List<CouponEntity> couponEntitys, List<OrderCouponEntity> orderCouponEntitys)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                // A null coupon list throws here, inside the try, so the transaction is rolled
                // back and the exception rethrown.
                couponEntitys.ForEach(t => db.Update(t));
                // Order-coupon rows are optional; each one gets a fresh id and creation time,
                // overwriting whatever the caller set.
                if (orderCouponEntitys != null)
                {
                    foreach (var item in orderCouponEntitys)
                    {
                        item.OrderCouponId = Guid.NewGuid().ToString();
                        item.CreateDate = DateTime.Now;
                        db.Insert(item);
                    }
                }
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }
    }
}
