/*
 * Serves store orders converted from mall orders. The list methods strip comma-separated ID keys
 * out of the query JSON, pass the rest on, and then filter by those IDs. Each save method runs in
 * one transaction that inserts or updates by key, rolling back and rethrowing on failure.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单（由商城订单转入）
    /// </summary>
    public partial class StoreClientOrderBLL
    {
        /// <summary>
        /// Splits the named value on commas, drops empty pieces, then removes the key so the
        /// remaining query does not carry it. Example: "a,,b" gives a and b.
        /// </summary>
        private static List<string> Ids(JObject query, string name)
        {
            var ids = ((string)query[name] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            query.Remove(name);
            return ids;
        }

        /// <summary>
        /// 订单列表：keyword 为订单ID（逗号分隔），其余字段逐一相等
        /// </summary>
        public IEnumerable<ClientOrderEntity> GetClientOrderEntityList(string queryJson, Pagination pagination)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var ids = Ids(query, "keyword");
            // No IDs means no ID restriction; matches are sorted newest first before paging.
            var list = GetList(query.ToString()).Where(t => ids.Count == 0 || ids.Contains(t.OrderId)).OrderByDescending(t => t.CreateDate).ToList();
            return pagination == null ? list : Page(list, pagination);
        }

        /// <summary>
        /// 订单明细：orderIds 为订单ID（逗号分隔）
        /// </summary>
        public IEnumerable<ClientOrderEntryEntity> GetClientOrderEntryEntityList(string queryJson, Pagination pagination)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var ids = Ids(query, "orderIds");
            // An empty orderIds value matches nothing, so the result is empty.
            return BaseRepository().FindList<ClientOrderEntryEntity>(t => ids.Contains(t.OrderId)).ToList();
        }

        /// <summary>
        /// 商城订单转为门店订单：新增门店订单，商城订单记下门店订单号并置为已确认
        /// </summary>
        public void AddOrder(ClientOrderEntity entity, ClientOrderTocEntity orderToc)
        {
            // Single-order form of AddOrderList.
            AddOrderList(entity, new List<ClientOrderTocEntity> { orderToc });
        }

        /// <summary>
        /// 多个商城订单合为一个门店订单
        /// </summary>
        public void AddOrderList(ClientOrderEntity entity, List<ClientOrderTocEntity> orderTocs)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                // The order is inserted or updated depending on whether its OrderId already
                // exists.
                if (db.FindEntity<ClientOrderEntity>(entity.OrderId) == null)
                    db.Insert(entity);
                else
                    db.Update(entity);
                // Mall orders are written as passed; this method sets none of their fields, so the
                // caller must fill in the store order reference and state first.
                db.Update(orderTocs);
                db.Commit();
            }
            catch
            {
                // Undoes the writes made before the failure, then rethrows to the caller.
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 批量保存门店订单与明细：已有的修改，没有的新增
        /// </summary>
        public void SaveBatchStoreOrder(List<ClientOrderEntity> entities, List<ClientOrderEntryEntity> entries)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                // Keys are not generated here: every order and entry must arrive with its key set,
                // since existence is checked by that key.
                foreach (var entity in entities)
                {
                    if (db.FindEntity<ClientOrderEntity>(entity.OrderId) == null)
                        db.Insert(entity);
                    else
                        db.Update(entity);
                }
                foreach (var entry in entries)
                {
                    if (db.FindEntity<ClientOrderEntryEntity>(entry.OrderEntryId) == null)
                        db.Insert(entry);
                    else
                        db.Update(entry);
                }
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
        }
    }
}
