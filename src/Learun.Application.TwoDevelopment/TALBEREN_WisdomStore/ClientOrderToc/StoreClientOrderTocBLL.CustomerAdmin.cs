/*
 * Serves order queries for one store or for every store under an administrator account. It also
 * returns a paged list keyed by order ids from queryJson and performs a plain update of one order.
 * GetOrderList narrows a sequence step by step, sorts newest first, materialises once, then counts
 * and slices the page.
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
    /// 商城订单：机构端与专属客服端的查询
    /// </summary>
    public partial class StoreClientOrderTocBLL
    {
        /// <summary>
        /// 商城订单：CustomerId（为空时 CustomerAdminMainId 下的全部门店）、订单状态、订单类型、时间段、
        /// ConversionOrderTime=2 时只取未转单的，搜索时限于 orderIds；新的在前，分页
        /// </summary>
        public IEnumerable<ClientOrderTocEntity> GetOrderList(ReqPlusOrderList data, Pagination pagination, List<string> orderIds)
        {
            var db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var search = data.OrderSearch ?? new OrderSearchModel();
            // Disabled orders (EnabledMark 0) are dropped here. Every later Where runs in memory
            // on this IEnumerable.
            IEnumerable<ClientOrderTocEntity> list = db.FindList<ClientOrderTocEntity>(t => t.EnabledMark != 0);
            // CustomerId takes precedence. With neither CustomerId nor CustomerAdminMainId, every
            // store's orders stay in.
            if (data.CustomerId.IsNotEmpty())
            {
                list = list.Where(t => t.CustomerId == data.CustomerId);
            }
            else if (data.CustomerAdminMainId.IsNotEmpty())
            {
                var customerIds = db.FindList<ClientCustomerMainEntity>(t => t.CustomerAdminMainId == data.CustomerAdminMainId).Select(t => t.CustomerId).ToList();
                list = list.Where(t => customerIds.Contains(t.CustomerId));
            }
            // Once a search string is given, only ids in orderIds pass, so a search that found
            // nothing returns an empty page instead of all orders.
            if (orderIds.IsNotEmptyList() || search.SearchString.IsNotEmpty()) list = list.Where(t => orderIds.Contains(t.OrderId));
            if (data.ConversionOrderTime == 2) list = list.Where(t => t.ConversionMark != 1);
            if (search.OrderState != null) list = list.Where(t => t.OrderState == search.OrderState);
            if (search.AcceptType != null) list = list.Where(t => t.AcceptType == search.AcceptType);
            // Both date bounds are inclusive here.
            if (search.StartDate != null) list = list.Where(t => t.CreateDate >= search.StartDate);
            if (search.EndDate != null) list = list.Where(t => t.CreateDate <= search.EndDate);
            // Materialising once lets Count and Skip/Take below read the same sorted list without
            // running the filters again.
            list = list.OrderByDescending(t => t.CreateDate).ToList();
            if (pagination == null)
            {
                return list.ToList();
            }
            pagination.records = list.Count();
            return list.Skip(PageSort.Offset(pagination)).Take(pagination.rows).ToList();
        }

        /// <summary>
        /// 商城订单：orderIds/shopOrderId/shopOrderIds/keyword（订单ID，逗号分隔）、customerId
        /// </summary>
        public IEnumerable<ClientOrderTocEntity> GetPageList(Pagination pagination, string queryJson)
        {
            var q = new QueryParam(queryJson);
            IEnumerable<ClientOrderTocEntity> list = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ClientOrderTocEntity>();
            // The first key present in this order wins; the later keys are not consulted.
            var orderIds = q.GetList("orderIds") ?? q.GetList("shopOrderId") ?? q.GetList("shopOrderIds") ?? q.GetList("keyword");
            if (orderIds != null) list = list.Where(t => orderIds.Contains(t.OrderId));
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 保存商城订单
        /// </summary>
        public void SaveEntity(string keyValue, ClientOrderTocEntity entity)
        {
            // There is no insert path: the key is forced to keyValue, and ModifyDate is always
            // overwritten before Update.
            entity.OrderId = keyValue;
            entity.ModifyDate = DateTime.Now;
            new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).Update(entity);
        }
    }
}
