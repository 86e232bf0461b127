/*
 * Builds store browse-history views from API log rows. GetBrowseHistory filters one store's rows
 * by category, visitor and time window. GetConsumerBrowseHistory reuses it unpaged and groups the
 * rows by product. GetVisitHistory selects the rows of one consumer or clerk. All paths finish
 * through SortByDate, which defaults to newest first and pages through the inherited Page, and
 * ToHistory, which maps rows to ResBrowseHistory. The base StoreQueryBLL supplies BaseRepository
 * and Page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 访客浏览记录
    /// </summary>
    public partial class CustomerApiLogBLL : StoreQueryBLL<CustomerApiLogEntity>
    {
        /// <summary>
        /// 门店的浏览记录：Category 1 门店端（VisitorId 为门店端用户）、2 小程序（VisitorId 为微信号）；
        /// StartDate 与 EndDate 或 DateType（1 今天、2 近 7 天、3 近 1 月、4 近 6 月、5 近 1 年）
        /// </summary>
        public IEnumerable<ResBrowseHistory> GetBrowseHistory(ReqBrowseProduct data, Pagination pagination)
        {
            Expression<Func<CustomerApiLogEntity, bool>> where = LinqExtensions.True<CustomerApiLogEntity>();
            // The store filter is always applied, so every result belongs to data.CustomerId.
            string customerId = data.CustomerId;
            where = where.And(t => t.CustomerId == customerId);
            // A null Category becomes 0, and any value other than 1 or 2 keeps both kinds of rows.
            int category = data.Category ?? 0;
            if (category == 1 || category == 2)
            {
                where = where.And(t => t.Category == category);
            }
            if (data.VisitorId.IsNotEmpty())
            {
                string visitorId = data.VisitorId;
                where = category == 2 ? where.And(t => t.WechatId == visitorId) : where.And(t => t.StoreCustomerId == visitorId);
            }
            DateTime? start = data.StartDate.IsEmpty() ? (DateTime?)null : data.StartDate.ToDate();
            DateTime? end = data.EndDate.IsEmpty() ? (DateTime?)null : data.EndDate.ToDate();
            // DateType is used only when no StartDate is given, and it replaces any EndDate with
            // the current time.
            if (start == null && data.DateType > 0)
            {
                end = DateTime.Now;
                switch (data.DateType)
                {
                    case 1: start = DateTime.Today; break;
                    // Today minus 6 days covers 7 calendar days including today; the month cases
                    // likewise start one day after the same date one or six months back.
                    case 2: start = DateTime.Today.AddDays(-6); break;
                    case 3: start = DateTime.Today.AddMonths(-1).AddDays(1); break;
                    case 4: start = DateTime.Today.AddMonths(-6).AddDays(1); break;
                    // DateType 5 and any other positive value give the one-year window.
                    default: start = DateTime.Today.AddMonths(-12).AddDays(1); break;
                }
            }
            // Only the store, category and visitor tests reach the database; the date window is
            // applied in memory to all loaded rows.
            var list = BaseRepository().FindList(where).Where(t => (start == null || t.CreateDate >= start) && (end == null || t.CreateDate <= end));
            return ToHistory(SortByDate(list, pagination));
        }

        /// <summary>
        /// 高浏览商品：按 GetBrowseHistory 的条件取门店的浏览记录，每个商品一行（Pageviews 为浏览次数，CreateDate 为最近一次），
        /// 按浏览次数、最近浏览时间倒序分页
        /// </summary>
        public IEnumerable<ResBrowseHistory> GetConsumerBrowseHistory(ReqBrowseProduct data, Pagination pagination)
        {
            // The unpaged call returns rows newest first, so g.First().Category is the category of
            // the latest view. For example, product P viewed 3 times gives Pageviews 3 and the
            // latest CreateDate.
            var rows = GetBrowseHistory(data, null).Where(t => t.ProductId.IsNotEmpty()).GroupBy(t => t.ProductId).Select(g => new ResBrowseHistory
            {
                ProductId = g.Key,
                Pageviews = g.Count(),
                CreateDate = g.Max(t => t.CreateDate),
                Category = g.First().Category
            }).OrderByDescending(t => t.Pageviews).ThenByDescending(t => t.CreateDate).ToList();
            if (pagination == null)
            {
                return rows;
            }
            // Paging is done here: records is the number of products, the page size defaults to 20
            // and the page to 1, so page 2 with 20 rows skips 20 and takes 20.
            pagination.records = rows.Count;
            int size = pagination.rows > 0 ? pagination.rows : 20;
            int page = pagination.page > 0 ? pagination.page : 1;
            return rows.Skip((page - 1) * size).Take(size).ToList();
        }

        /// <summary>
        /// 一位访客的浏览记录：ConsumerMainId（消费者）或 CustomerClerkId（店员）
        /// </summary>
        public IEnumerable<ResBrowseHistory> GetVisitHistory(ReqVisitModel data, Pagination pagination)
        {
            string customerId = data.CustomerId;
            // Loads every log row of the store, then narrows it in memory.
            var list = BaseRepository().FindList<CustomerApiLogEntity>(t => t.CustomerId == customerId).ToList();
            if (data.ConsumerMainId.IsNotEmpty())
            {
                var consumer = BaseRepository().FindEntity<ClientConsumerMainEntity>(data.ConsumerMainId);
                // A consumer that is not found, or has no OpenId, leaves the list empty.
                string openId = consumer?.OpenId;
                list = list.Where(t => openId != null && t.WechatId == openId).ToList();
            }
            else if (data.CustomerClerkId.IsNotEmpty())
            {
                list = list.Where(t => t.StoreCustomerId == data.CustomerClerkId).ToList();
            }
            return ToHistory(SortByDate(list, pagination));
        }

        private static List<CustomerApiLogEntity> SortByDate(IEnumerable<CustomerApiLogEntity> list, Pagination pagination)
        {
            // When the caller gave no sort column, the history is sorted by CreateDate descending;
            // this also writes the sort into the caller's pagination object.
            if (pagination != null && pagination.sidx.IsEmpty())
            {
                pagination.sidx = "CreateDate";
                pagination.sord = "desc";
            }
            // A null pagination returns all rows newest first; otherwise the inherited Page
            // produces the page.
            return pagination == null ? list.OrderByDescending(t => t.CreateDate).ToList() : Page(list, pagination);
        }

        private static List<ResBrowseHistory> ToHistory(IEnumerable<CustomerApiLogEntity> list)
        {
            // KeyData becomes ProductId; Pageviews is not set here.
            return list.Select(t => new ResBrowseHistory
            {
                ProductId = t.KeyData,
                Category = t.Category,
                WechatId = t.WechatId,
                WechatNickName = t.WechatNickName,
                StoreCustomerId = t.StoreCustomerId,
                CreateDate = t.CreateDate
            }).ToList();
        }
    }
}
