/*
 * Queries and saves prize redemption records. GetPageList filters records from the query JSON and
 * sorts them newest first. GetResCustomerRedemptionList reads all of them through GetPageList
 * without paging, maps each one and derives its prize status. It adds nickname and mobile from the
 * matching active account, filters by the requested status and pages last. The other two list
 * methods forward to it, and SaveEntity inserts or updates one record.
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
    /// 兑奖记录
    /// </summary>
    public class StoreRedemptionLogBLL : StoreRedemptionLogIBLL
    {
        public IEnumerable<RedemptionLogEntity> GetPageList(Pagination pagination, string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            int? enabledMark = query.Int("EnabledMark");
            int? processMark = query.Int("ProcessMark");
            // A stored null ProcessMark counts as 0, so asking for ProcessMark 0 also matches
            // records where it was never set. EnabledMark 1 keeps only enabled records; any other
            // value leaves them unfiltered.
            var list = WisdomStoreRepository.Open().FindList(QueryFilter.Build<RedemptionLogEntity>(queryJson, "CustomerId", "ActivityId", "AccountId", "RedemptionLogId", "RedemptionNo", "CustomerClerkId").And(t =>
                (enabledMark != 1 || t.EnabledMark == 1)
                && (processMark == null || (t.ProcessMark ?? 0) == processMark)));
            // Sorting comes before paging, so each page follows CreateDate from newest to oldest.
            return QueryJson.Page(list.OrderByDescending(t => t.CreateDate), pagination);
        }

        public IEnumerable<ResCustomerRedemptionModel> GetResCustomerRedemptionList(string queryJson, Pagination pagination = null)
        {
            var query = QueryJson.Parse(queryJson);
            int? prizeStatus = query.Int("PrizeStatus");
            // All active accounts are loaded once and keyed by AccountId, so each record needs
            // only one dictionary lookup. ToDictionary throws if two accounts share an AccountId
            // or if one has a null AccountId.
            var accounts = WisdomStoreRepository.Open().FindList<ActiveAccountEntity>().ToDictionary(t => t.AccountId);
            // Paging is left to the end because PrizeStatus is computed in memory. Paging earlier
            // would leave short pages once the status filter removes rows.
            var list = GetPageList(null, queryJson).Select(t =>
            {
                var model = new ResCustomerRedemptionModel();
                t.Mapper(ref model);
                // 奖品状态：已兑换、已过兑奖期限、待兑换
                model.PrizeStatus = t.ProcessMark == 1 ? 1 : (t.RedemptionEndDate.IsNotEmpty() && t.RedemptionEndDate.ToDate() < DateTime.Now ? 2 : 0);
                // A null AccountId is checked first because a null dictionary key would throw. For
                // an unknown account, NickName and Mobile keep whatever the mapper set.
                if (t.AccountId != null && accounts.TryGetValue(t.AccountId, out ActiveAccountEntity account))
                {
                    model.NickName = account.NickName;
                    model.Mobile = account.Mobile;
                }
                return model;
            }).Where(t => prizeStatus == null || t.PrizeStatus == prizeStatus);
            return QueryJson.Page(list, pagination);
        }

        /// <summary>
        /// 查询消费者的兑奖记录（同 GetResCustomerRedemptionList）
        /// </summary>
        public IEnumerable<ResCustomerRedemptionModel> GetResConsumerRedemptionList(string queryJson, Pagination pagination = null)
        {
            return GetResCustomerRedemptionList(queryJson, pagination);
        }

        public IEnumerable<ResCustomerRedemptionModel> GetEntitiesByQuery(string queryJson)
        {
            return GetResCustomerRedemptionList(queryJson);
        }

        public void SaveEntity(string keyValue, RedemptionLogEntity entity)
        {
            var db = WisdomStoreRepository.Open();
            // An empty key inserts the record with a new Guid and the current CreateDate.
            // Otherwise the key overrides the body's id and the row is updated, and CreateDate is
            // not set here.
            if (keyValue.IsEmpty())
            {
                entity.RedemptionLogId = Guid.NewGuid().ToString();
                entity.CreateDate = DateTime.Now;
                db.Insert(entity);
            }
            else
            {
                entity.RedemptionLogId = keyValue;
                db.Update(entity);
            }
        }
    }
}
