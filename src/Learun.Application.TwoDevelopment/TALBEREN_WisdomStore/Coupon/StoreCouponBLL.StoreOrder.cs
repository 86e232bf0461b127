/*
 * Lists a member's undeleted coupons, optionally limited to a set of coupon configurations.
 */
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreCouponBLL
    {
        /// <summary>
        /// 会员领取的优惠券（按优惠券配置）
        /// </summary>
        /// <param name="queryJson">查询参数：couponConfigId（逗号分隔）、consumerMainId</param>
        public IEnumerable<CouponEntity> GetList(string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            // Splits the comma list and drops empty parts, so "a,,b" yields a and b; an empty list
            // means no configuration filter.
            var configIds = ((string)query["couponConfigId"] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            string consumerMainId = (string)query["consumerMainId"];
            // The member and DeleteMark conditions go to the repository, while the configuration
            // filter runs in memory on the returned rows.
            return BaseRepository().FindList<CouponEntity>(t => t.ConsumerMainId == consumerMainId && t.DeleteMark != 1)
                .Where(t => configIds.Count == 0 || configIds.Contains(t.CouponConfigId)).ToList();
        }
    }
}
