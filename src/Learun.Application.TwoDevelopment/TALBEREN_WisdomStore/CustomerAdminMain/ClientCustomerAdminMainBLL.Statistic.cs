/*
 * Builds per-store statistics for an institution administrator. Each method gets the
 * administrator's store accounts, narrowed to one store when CustomerId is given. It then fills
 * counters on those account models, sorts by the counters and pages the result.
 */
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 机构管理员账号：门店统计
    /// </summary>
    public partial class ClientCustomerAdminMainBLL
    {
        /// <summary>
        /// 管理员下各门店的商城订单统计（CustomerId 时只统计该门店）：待确认、累计订单、累计成交顾客；订单多的在前
        /// </summary>
        public IEnumerable<ResCustomerModel> GetStatisticOrderList(ReqPlusOrderList data, Pagination pagination)
        {
            // Store accounts are fetched unpaged so every store can be counted before sorting and
            // paging.
            var stores = new ClientCustomerMainBLL().GetAccountList(new { CustomerAdminMainId = data.CustomerAdminMainId }.ToJson(), null)
                .Where(t => data.CustomerId.IsEmpty() || t.CustomerId == data.CustomerId).ToList();
            // Order statistics for all stores are fetched in one call, with the ids joined by
            // commas.
            var statistics = new ClientCustomerClerkBLL().GetCustomerStatisticalList(new { CustomerIds = string.Join(",", stores.Select(t => t.CustomerId)) }.ToJson());
            foreach (var store in stores)
            {
                var item = statistics.FirstOrDefault(t => t.CustomerId == store.CustomerId);
                // A store missing from the statistics gets zeros rather than nulls.
                store.ConfirmOrderCnt = item?.ConfirmOrderCnt ?? 0;
                store.CumulativeOrdersCnt = item?.CumulativeOrdersCnt ?? 0;
                store.CumulativeConsumersCnt = item?.CumulativeConsumersCnt ?? 0;
            }
            // Ties on cumulative orders are broken by the count of orders waiting for
            // confirmation.
            return Learun.DataBase.Repository.PageSort.Page(stores.OrderByDescending(t => t.CumulativeOrdersCnt).ThenByDescending(t => t.ConfirmOrderCnt), pagination);
        }

        /// <summary>
        /// 管理员下各门店的顾客统计（CustomerId 时只统计该门店）：顾客数；顾客多的在前
        /// </summary>
        public IEnumerable<ResCustomerModel> GetStatisticConsumerList(ReqCustomerAdminModel data, Pagination pagination)
        {
            var stores = new ClientCustomerMainBLL().GetAccountList(new { CustomerAdminMainId = data.CustomerAdminMainId, SearchString = data.SearchString }.ToJson(), null)
                .Where(t => data.CustomerId.IsEmpty() || t.CustomerId == data.CustomerId).ToList();
            // All undeleted consumers are loaded once and counted per store in memory.
            var consumers = BaseRepository().FindList<ClientConsumerMainEntity>(t => t.DeleteMark != 1).ToList();
            foreach (var store in stores)
            {
                store.CumulativeConsumersCnt = consumers.Count(t => t.CustomerId == store.CustomerId);
            }
            // Stores with more consumers come first, and paging follows the sort.
            return Learun.DataBase.Repository.PageSort.Page(stores.OrderByDescending(t => t.CumulativeConsumersCnt), pagination);
        }
    }
}
