using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 接口访问日志
    /// </summary>
    public partial class CustomerApiLogBLL : WisdomStoreBLL<CustomerApiLogEntity>
    {
        /// <summary>
        /// 门店的商品浏览历史（Category 1：浏览商品）
        /// </summary>
        public IEnumerable<ResBrowseHistory> GetBrowseHistory(ReqBrowseProduct data, Pagination pagination)
        {
            var logs = BaseRepository().FindList<CustomerApiLogEntity>(t => t.CustomerId == data.CustomerId
                && (data.Category == null || t.Category == data.Category)
                && (data.VisitorId == null || data.VisitorId == "" || t.StoreCustomerId == data.VisitorId || t.WechatId == data.VisitorId));
            return ToHistory(Page(logs, pagination));
        }

        /// <summary>
        /// 顾客的访问历史（按顾客的 UniqueId/微信号）
        /// </summary>
        public IEnumerable<ResBrowseHistory> GetVisitHistory(ReqVisitModel data, Pagination pagination)
        {
            var logs = BaseRepository().FindList<CustomerApiLogEntity>(t => (data.CustomerId == null || data.CustomerId == "" || t.CustomerId == data.CustomerId)
                && (data.UniqueId == null || data.UniqueId == "" || t.WechatId == data.UniqueId)
                && (data.CustomerClerkId == null || data.CustomerClerkId == "" || t.StoreCustomerId == data.CustomerClerkId));
            return ToHistory(Page(logs, pagination));
        }

        /// <summary>
        /// 顾客浏览过的商品（按顾客微信号，最近的在前）
        /// </summary>
        public IEnumerable<ResBrowseHistory> GetConsumerBrowseHistory(ReqBrowseProduct data, Pagination pagination)
        {
            var logs = BaseRepository().FindList<CustomerApiLogEntity>(t => t.Category == 1
                && (data.CustomerId == null || data.CustomerId == "" || t.CustomerId == data.CustomerId)
                && (data.WechatId == null || data.WechatId == "" || t.WechatId == data.WechatId))
                .OrderByDescending(t => t.CreateDate);
            return ToHistory(Page(logs, pagination));
        }

        private static IEnumerable<ResBrowseHistory> ToHistory(IEnumerable<CustomerApiLogEntity> logs)
        {
            return logs.Select(t => new ResBrowseHistory
            {
                ApiLogId = t.ApiLogId,
                ProductId = t.KeyData,
                WechatId = t.WechatId,
                WechatNickName = t.WechatNickName,
                Category = t.Category,
                CreateDate = t.CreateDate
            }).ToList();
        }
    }
}
