/*
 * Answers two coupon-configuration queries for the store front. GetActiveCouponConfigList filters
 * the denomination configurations of activities, sorts them by amount and pages them.
 * GetConsumerCouponConfigList joins a member's issued coupons to their configurations, so each
 * result carries the configuration's fields plus the coupon's own id, amount, use flag and expiry.
 * Both load whole tables, filter in memory and page the final list.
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
    /// 优惠券活动
    /// </summary>
    public partial class StoreCouponMainBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 活动券配置：customerId、activityCenterId、couponConfigIds、conditionValue、enabledMark（默认有效）、searchString（活动名称）
        /// </summary>
        public IEnumerable<ResActivityCouponConfigModel> GetActiveCouponConfigList(string queryJson, Pagination pagination)
        {
            var q = new QueryParam(queryJson);
            // Loads every configuration row with no DeleteMark filter, and each following filter
            // narrows the sequence in memory.
            IEnumerable<CouponConfigEntity> list = BaseRepository().FindList<CouponConfigEntity>();
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string activityCenterId = q.Get("activityCenterId");
            if (activityCenterId != null) list = list.Where(t => t.ActivityCenterId == activityCenterId);
            string search = q.Get("searchString");
            if (search != null)
            {
                // A name search first finds the activity centers whose ActiveName contains the
                // text, counting a null name as empty, then keeps only configurations of those
                // centers.
                var centerIds = BaseRepository().FindList<ActivityCenterEntity>().Where(t => (t.ActiveName ?? "").Contains(search)).Select(t => t.ActivityCenterId).ToList();
                list = list.Where(t => centerIds.Contains(t.ActivityCenterId));
            }
            var ids = q.GetList("couponConfigIds");
            if (ids != null) list = list.Where(t => ids.Contains(t.CouponConfigId));
            string conditionValue = q.Get("conditionValue");
            // ConditionValue is a comma list matched on whole items, so "a,b" matches b but not
            // ab.
            if (conditionValue != null) list = list.Where(t => (t.ConditionValue ?? "").Split(',').Contains(conditionValue));
            // Without an enabledMark parameter only enabled configurations are returned, and a
            // null EnabledMark counts as enabled.
            int enabledMark = q.GetInt("enabledMark") ?? 1;
            list = list.Where(t => (t.EnabledMark ?? 1) == enabledMark);
            var result = list.Select(t =>
            {
                var model = new ResActivityCouponConfigModel();
                t.Mapper(ref model);
                return model;
            }).OrderByDescending(t => t.Amount).ToList();
            return PageSort.Page(result, pagination);
        }

        /// <summary>
        /// 会员的优惠券（带券配置）：customerId、consumerMainId、couponIds、couponConfigIds、useMark、expirationMark、enabledMark、conditionValue
        /// </summary>
        public IEnumerable<ResActivityCouponConfigModel> GetConsumerCouponConfigList(string queryJson, Pagination pagination)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            // Configurations are indexed by id for the join, and ToDictionary throws on a
            // duplicate or null CouponConfigId.
            var configs = db.FindList<CouponConfigEntity>().ToDictionary(t => t.CouponConfigId);
            IEnumerable<CouponEntity> list = db.FindList<CouponEntity>(t => t.DeleteMark != 1);
            string consumerMainId = q.Get("consumerMainId");
            if (consumerMainId != null) list = list.Where(t => t.ConsumerMainId == consumerMainId);
            var couponIds = q.GetList("couponIds");
            if (couponIds != null) list = list.Where(t => couponIds.Contains(t.CouponId));
            var configIds = q.GetList("couponConfigIds");
            if (configIds != null) list = list.Where(t => configIds.Contains(t.CouponConfigId));
            int? useMark = q.GetInt("useMark");
            // A coupon with a null UseMark is treated as 0.
            if (useMark != null) list = list.Where(t => (t.UseMark ?? 0) == useMark);
            int? expirationMark = q.GetInt("expirationMark");
            // An expirationMark of 1 keeps expired coupons and 0 keeps unexpired ones; other
            // values do not filter. A null ExpirationDate fails both comparisons, so such coupons
            // drop out whenever the filter is 0 or 1.
            if (expirationMark == 1) list = list.Where(t => t.ExpirationDate <= DateTime.Now);
            if (expirationMark == 0) list = list.Where(t => t.ExpirationDate > DateTime.Now);
            int? enabledMark = q.GetInt("enabledMark");
            if (enabledMark != null) list = list.Where(t => (t.EnabledMark ?? 1) == enabledMark);
            string customerId = q.Get("customerId");
            string conditionValue = q.Get("conditionValue");
            var result = new List<ResActivityCouponConfigModel>();
            foreach (var coupon in list)
            {
                CouponConfigEntity config;
                // Coupons with no configuration id, or with an id that has no configuration, are
                // skipped.
                if (coupon.CouponConfigId == null || !configs.TryGetValue(coupon.CouponConfigId, out config)) continue;
                // The store and condition filters are tested on the joined configuration, not on
                // the coupon.
                if (customerId != null && config.CustomerId != customerId) continue;
                if (conditionValue != null && !(config.ConditionValue ?? "").Split(',').Contains(conditionValue)) continue;
                var model = new ResActivityCouponConfigModel();
                config.Mapper(ref model);
                model.CouponId = coupon.CouponId;
                // The coupon's own amount wins, and the configuration's amount is used only when
                // it is null.
                model.Amount = coupon.Amount ?? config.Amount;
                model.UseMark = coupon.UseMark;
                model.ExpirationDate = coupon.ExpirationDate;
                result.Add(model);
            }
            // Paging is applied to the joined result, after all skips.
            return PageSort.Page(result, pagination);
        }
    }
}
