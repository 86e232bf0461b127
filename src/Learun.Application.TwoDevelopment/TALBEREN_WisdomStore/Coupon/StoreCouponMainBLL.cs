using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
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

        private static List<string> Ids(JObject query, string name)
        {
            return ((string)query[name] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
        }

        private static ResActivityCouponConfigModel ToModel(CouponConfigEntity config)
        {
            var model = new ResActivityCouponConfigModel
            {
                CouponConfigId = config.CouponConfigId,
                DiscountType = config.DiscountType,
                Amount = config.Amount,
                ConditionMinAmount = config.ConditionMinAmount,
                ConditionValue = config.ConditionValue,
                ConsumerTags = config.ConsumerTags,
                PriceAddIds = config.PriceAddIds,
                ProductCategoryIds = config.ProductCategoryIds ?? "",
                PriceAddIdList = (config.PriceAddIds ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList(),
                ProductCategoryIdList = (config.ProductCategoryIds ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList(),
                Stackable = config.Stackable
            };
            return model;
        }

        /// <summary>
        /// 门店的活动优惠券配置
        /// </summary>
        /// <param name="queryJson">查询参数：customerId、couponConfigIds（逗号分隔）、ConditionValue、EnabledMark</param>
        /// <param name="pagination">分页（可空）</param>
        public IEnumerable<ResActivityCouponConfigModel> GetActiveCouponConfigList(string queryJson, Pagination pagination)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = (string)query["customerId"];
            string conditionValue = (string)query["ConditionValue"];
            int? enabledMark = (int?)query["EnabledMark"];
            var configIds = Ids(query, "couponConfigIds");
            var list = BaseRepository().FindList<CouponConfigEntity>(t => t.CustomerId == customerId).Where(t =>
                (configIds.Count == 0 || configIds.Contains(t.CouponConfigId))
                && (conditionValue.IsEmpty() || t.ConditionValue == conditionValue)
                && (enabledMark == null || t.EnabledMark == enabledMark)).ToList();
            if (pagination != null)
            {
                list = PageSort.Page(list, pagination).ToList();
            }
            return list.Select(ToModel).ToList();
        }

        /// <summary>
        /// 会员持有的优惠券（带券的配置）
        /// </summary>
        /// <param name="queryJson">查询参数：customerId、ConsumerMainId、couponConfigIds、couponIds（逗号分隔）、UseMark、ExpirationMark</param>
        /// <param name="pagination">分页（可空）</param>
        public IEnumerable<ResActivityCouponConfigModel> GetConsumerCouponConfigList(string queryJson, Pagination pagination)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = (string)query["customerId"];
            string consumerMainId = (string)query["ConsumerMainId"];
            int? useMark = (int?)query["UseMark"];
            int? expirationMark = (int?)query["ExpirationMark"];
            var configIds = Ids(query, "couponConfigIds");
            var couponIds = Ids(query, "couponIds");
            var db = BaseRepository();
            var configs = db.FindList<CouponConfigEntity>(t => t.CustomerId == customerId).ToDictionary(t => t.CouponConfigId);
            var coupons = db.FindList<CouponEntity>(t => t.ConsumerMainId == consumerMainId && t.DeleteMark != 1).Where(t =>
                configs.ContainsKey(t.CouponConfigId ?? "")
                && (configIds.Count == 0 || configIds.Contains(t.CouponConfigId))
                && (couponIds.Count == 0 || couponIds.Contains(t.CouponId))
                && (useMark == null || (t.UseMark ?? 0) == useMark)
                && (expirationMark == null || ((t.ExpirationDate.HasValue && t.ExpirationDate < DateTime.Now) ? 1 : 0) == expirationMark)).ToList();
            if (pagination != null)
            {
                coupons = PageSort.Page(coupons, pagination).ToList();
            }
            return coupons.Select(t =>
            {
                var model = ToModel(configs[t.CouponConfigId]);
                model.CouponId = t.CouponId;
                model.UseMark = t.UseMark;
                model.ExpirationDate = t.ExpirationDate;
                model.CouponNo = t.CouponNo;
                return model;
            }).ToList();
        }
    }
}
