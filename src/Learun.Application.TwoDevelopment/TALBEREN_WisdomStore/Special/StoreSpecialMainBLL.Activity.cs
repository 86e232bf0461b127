/*
 * Queries special topics that are not deleted, for the activity service. GetList reads optional
 * filters from the query JSON, where a missing value leaves that filter off, and returns the rows
 * newest first. GetPageList reuses GetList and pages the full result in memory.
 */
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题活动：活动服务的查询
    /// </summary>
    public partial class StoreSpecialMainBLL
    {
        /// <summary>
        /// 查询专题（已删除的不取）
        /// </summary>
        /// <param name="queryJson">SpecialMainId、CustomerId/q_customerId、ActivityType/MainType/q_activityType、EnabledMark/q_enabledMark、appId、platType、timstamp（进行中的时间点）、EndDate（未结束的时间点）</param>
        public override IEnumerable<SpecialMainEntity> GetList(string queryJson)
        {
            // Each filter accepts the alias names listed in the call; a null result means that
            // filter is not applied.
            var query = QueryJson.Parse(queryJson);
            string specialMainId = query.Text("SpecialMainId");
            string customerId = query.Text("CustomerId", "q_customerId");
            int? activityType = query.Int("ActivityType", "MainType", "q_activityType");
            int? enabledMark = query.Int("EnabledMark", "q_enabledMark");
            int? appId = query.Int("appId");
            int? platType = query.Int("platType");
            DateTime? time = query.Date("timstamp");
            DateTime? endAfter = query.Date("EndDate");
            // Rows with a null AppId or PlatType match any requested value. timstamp keeps only
            // enabled topics whose StartDate and EndDate include it at both ends, e.g. time 10:00
            // with EndDate 10:00 is kept. EndDate keeps topics ending on or after that point.
            return WisdomStoreRepository.Open().FindList<SpecialMainEntity>(t =>
                t.DeleteMark != 1
                && (specialMainId == null || t.SpecialMainId == specialMainId)
                && (customerId == null || t.CustomerId == customerId)
                && (activityType == null || t.ActivityType == activityType)
                && (enabledMark == null || t.EnabledMark == enabledMark)
                && (appId == null || t.AppId == null || t.AppId == appId)
                && (platType == null || t.PlatType == null || t.PlatType == platType)
                && (time == null || (t.EnabledMark == 1 && t.StartDate <= time && t.EndDate >= time))
                && (endAfter == null || t.EndDate >= endAfter)).OrderByDescending(t => t.CreateDate).ToList();
        }

        /// <summary>
        /// 分页查询专题
        /// </summary>
        public IEnumerable<SpecialMainEntity> GetPageList(Pagination pagination, string queryJson)
        {
            // Every matching topic is loaded before QueryJson.Page cuts out the requested page.
            return QueryJson.Page(GetList(queryJson), pagination);
        }
    }
}
