/*
 * Records draws and reports draw statistics for raffle activities. GetStoreAwardLogNum counts
 * award logs. GetAwardsDrawNums attaches per-award draw counts to the awards from
 * StoreActivityAwardsBLL. GetAwardRedeemModel combines a draw count with redemption tallies from
 * StoreRedemptionLogBLL. SaveModel writes a draw and its optional redemption inside one InTrans
 * callback.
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
    /// 抽奖记录
    /// </summary>
    public partial class StoreAwardLogBLL
    {
        /// <summary>
        /// 活动账户已抽奖次数
        /// </summary>
        /// <param name="queryJson">ActivityId、AccountId、CustomerId（活动所属）</param>
        public int GetStoreAwardLogNum(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string activityId = query.Text("ActivityId");
            string accountId = query.Text("AccountId");
            string customerId = query.Text("CustomerId");
            var db = WisdomStoreRepository.Open();
            // A null ActivityId or AccountId leaves that field unfiltered. With neither given,
            // every award log counts unless the store filter below applies.
            var logs = db.FindList<AwardLogEntity>(t =>
                (activityId == null || t.ActivityId == activityId)
                && (accountId == null || t.AccountId == accountId));
            // Store scoping goes through each log's activity: logs whose ActivityId is not among
            // this store's raffle activities are dropped.
            if (customerId != null)
            {
                var activityIds = new HashSet<string>(db.FindList<RaffleActivityEntity>(t => t.CustomerId == customerId).Select(t => t.ActivityId));
                logs = logs.Where(t => activityIds.Contains(t.ActivityId));
            }
            return logs.Count();
        }

        /// <summary>
        /// 保存抽奖记录及兑奖记录
        /// </summary>
        public void SaveModel(AwardLogEntity awardLog, RedemptionLogEntity redemptionLog)
        {
            WisdomStoreRepository.InTrans(db =>
            {
                // The new ids and timestamps overwrite any values the caller set.
                awardLog.AwardLogId = Guid.NewGuid().ToString();
                awardLog.CreateDate = DateTime.Now;
                db.Insert(awardLog);
                // When redemptionLog is null, only the award log is written. Otherwise EnabledMark
                // defaults to 1 and ModifyDate starts equal to CreateDate.
                if (redemptionLog != null)
                {
                    redemptionLog.RedemptionLogId = Guid.NewGuid().ToString();
                    redemptionLog.EnabledMark = redemptionLog.EnabledMark ?? 1;
                    redemptionLog.CreateDate = DateTime.Now;
                    redemptionLog.ModifyDate = redemptionLog.CreateDate;
                    db.Insert(redemptionLog);
                }
            });
        }

        /// <summary>
        /// 活动各奖项及已抽出数量
        /// </summary>
        /// <param name="queryJson">ActivityId、CustomerId</param>
        public IEnumerable<ResActivityAwardsModel> GetAwardsDrawNums(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // A missing ActivityId becomes "-", which is used both for the award query and for the
            // log count filter.
            string activityId = query.Text("ActivityId") ?? "-";
            var awards = new StoreActivityAwardsBLL().GetEntitiesByQuery(new { ActivityId = activityId, CustomerId = query.Text("CustomerId") }.ToJson()).ToList();
            // Logs with a null AwardId are counted under the key "" because ToDictionary throws on
            // a null key.
            var counts = WisdomStoreRepository.Open().FindList<AwardLogEntity>(t => t.ActivityId == activityId)
                .GroupBy(t => t.AwardId).ToDictionary(g => g.Key ?? "", g => g.Count());
            foreach (var award in awards)
            {
                // Awards with no logs get 0. For example, logs for awards A, A and B give A=2, B=1
                // and C=0.
                award.AwardCount = counts.TryGetValue(award.AwardId, out int count) ? count : 0;
            }
            return awards;
        }

        /// <summary>
        /// 奖品核销/兑换基础信息：抽奖次数、中奖数、已兑换、待兑换、已过期
        /// </summary>
        /// <param name="queryJson">CustomerId、ActivityId</param>
        public ResAwardRedeemModel GetAwardRedeemModel(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Text("CustomerId");
            string activityId = query.Text("ActivityId");
            // Only enabled redemptions for the store and activity are tallied. For example,
            // statuses 1, 0, 0 and 2 give WinCount 4, RedeemedCount 1, UnRedeemedCount 2 and
            // ExpiredCount 1. Any other status counts toward WinCount only.
            var redemptions = new StoreRedemptionLogBLL().GetResCustomerRedemptionList(new { CustomerId = customerId, ActivityId = activityId, EnabledMark = 1 }.ToJson()).ToList();
            // DrawCount counts every draw of the store and activity separately from the redemption
            // list, so it can exceed WinCount.
            return new ResAwardRedeemModel
            {
                DrawCount = GetStoreAwardLogNum(new { CustomerId = customerId, ActivityId = activityId }.ToJson()),
                WinCount = redemptions.Count,
                RedeemedCount = redemptions.Count(t => t.PrizeStatus == 1),
                UnRedeemedCount = redemptions.Count(t => t.PrizeStatus == 0),
                ExpiredCount = redemptions.Count(t => t.PrizeStatus == 2)
            };
        }
    }
}
