/*
 * Queries activity awards, filtered by query fields and, through their parent raffle activities,
 * by store and online state. Results are sorted, mapped to response models and optionally paged.
 * GetEntitiesByQuery and GetAwardsByPrize both run through GetPageList, and SaveEntity inserts or
 * updates.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动奖项
    /// </summary>
    public partial class StoreActivityAwardsBLL : StoreActivityAwardsIBLL
    {
        public IEnumerable<ResActivityAwardsModel> GetEntitiesByQuery(string queryJson)
        {
            // Passes a null pagination, leaving its handling to QueryJson.Page.
            return GetPageList(null, queryJson);
        }

        public IEnumerable<ResActivityAwardsModel> GetPageList(Pagination pagination, string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Text("CustomerId");
            int? onLineMark = query.Int("OnLineMark");
            var db = WisdomStoreRepository.Open();
            var awards = db.FindList(QueryFilter.Build<ActivityAwardsEntity>(queryJson, "ActivityId", "AwardId", "PrizeId"));
            // The activity lookup runs only when CustomerId or OnLineMark is given. Awards whose
            // ActivityId is not among the matching activities are dropped, so OnLineMark 1 keeps
            // only awards of online activities.
            if (customerId != null || onLineMark != null)
            {
                // 奖项属于活动：按活动的门店与上线状态筛选
                var activityIds = new HashSet<string>(db.FindList<RaffleActivityEntity>(t =>
                    (customerId == null || t.CustomerId == customerId)
                    && (onLineMark == null || t.OnLineMark == onLineMark)).Select(t => t.ActivityId));
                awards = awards.Where(t => activityIds.Contains(t.ActivityId));
            }
            // A null SortCode sorts last by being treated as int.MaxValue, and ties fall back to
            // CreateDate. For example, SortCodes 2, null and 1 order as 1, 2, null.
            var list = awards.OrderBy(t => t.SortCode ?? int.MaxValue).ThenBy(t => t.CreateDate).Select(t =>
            {
                var model = new ResActivityAwardsModel();
                t.Mapper(ref model);
                return model;
            });
            return QueryJson.Page(list, pagination);
        }

        /// <summary>
        /// 已上线活动中引用该奖品的奖项
        /// </summary>
        /// <param name="queryJson">PrizeId、CustomerId</param>
        public IEnumerable<ResActivityAwardsModel> GetAwardsByPrize(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // Substitutes "-" for a missing PrizeId rather than passing null. OnLineMark is fixed
            // to 1, so only awards in online activities come back.
            return GetEntitiesByQuery(new { PrizeId = query.Text("PrizeId") ?? "-", CustomerId = query.Text("CustomerId"), OnLineMark = 1 }.ToJson());
        }

        public void SaveEntity(string keyValue, ActivityAwardsEntity entity)
        {
            var db = WisdomStoreRepository.Open();
            if (keyValue.IsEmpty())
            {
                // An insert always generates a new AwardId and CreateDate, discarding any id the
                // caller set.
                entity.AwardId = Guid.NewGuid().ToString();
                entity.CreateDate = DateTime.Now;
                db.Insert(entity);
            }
            else
            {
                entity.AwardId = keyValue;
                db.Update(entity);
            }
        }
    }
}
