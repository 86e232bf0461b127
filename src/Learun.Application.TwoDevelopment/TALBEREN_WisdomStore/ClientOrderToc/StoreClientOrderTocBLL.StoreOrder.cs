/*
 * Reads, writes and batch-saves retail orders and their entries. List queries pull order ids out
 * of keyword and ids with OrderIds, then pass the remaining fields to the generic GetList filter
 * inherited from StoreQueryBLL. Lookups skip rows whose DeleteMark is 1, and the batch save runs
 * every write in one transaction.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商城（零售）订单
    /// </summary>
    public partial class StoreClientOrderTocBLL : StoreClientOrderTocIBLL
    {
        /// <summary>
        /// queryJson 中的订单ID：keyword（逗号分隔）与 ids（数组）
        /// </summary>
        private static List<string> OrderIds(JObject query)
        {
            // Example: keyword "a,,b" with ids ["c"] gives [a, b, c]. An ids value that is not a
            // JSON array is ignored.
            var ids = ((string)query["keyword"] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            if (query["ids"] is JArray array)
            {
                ids.AddRange(array.Select(t => t.ToString()));
            }
            // Removing both keys mutates the caller's JObject so that GetList does not try to
            // match them to entity fields. This must run before query.ToString().
            query.Remove("keyword");
            query.Remove("ids");
            return ids;
        }

        /// <summary>
        /// 订单列表：keyword、ids 为订单ID，其余字段逐一相等；已删除的不列出
        /// </summary>
        public IEnumerable<ClientOrderTocEntity> GetClientOrderTocEntityList(string queryJson, Pagination pagination)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var ids = OrderIds(query);
            // An empty id list means no id restriction here, unlike the entry query below.
            var list = GetList(query.ToString()).Where(t => t.DeleteMark != 1 && (ids.Count == 0 || ids.Contains(t.OrderId))).OrderByDescending(t => t.CreateDate).ToList();
            return pagination == null ? list : Page(list, pagination);
        }

        /// <summary>
        /// 订单明细：keyword、ids 为订单ID
        /// </summary>
        public IEnumerable<ClientOrderEntryTocEntity> GetClientOrderEntryTocEntityList(string queryJson, Pagination pagination)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var ids = OrderIds(query);
            // An empty id list matches nothing, so without keyword or ids no entries are returned.
            // Other query fields are ignored.
            return BaseRepository().FindList<ClientOrderEntryTocEntity>(t => ids.Contains(t.OrderId)).ToList();
        }

        /// <summary>
        /// 单个订单（可限定门店客户与会员）
        /// </summary>
        public ClientOrderTocEntity GetOrder(string orderId, string customerId = null, string uniqueId = null)
        {
            if (orderId.IsEmpty())
            {
                return null;
            }
            // orderId is matched against both OrderId and OrderNo. The customer and member limits
            // apply in memory, and the first match or null is returned.
            return BaseRepository().FindList<ClientOrderTocEntity>(t => (t.OrderId == orderId || t.OrderNo == orderId) && t.DeleteMark != 1)
                .FirstOrDefault(t => (customerId.IsEmpty() || t.CustomerId == customerId) && (uniqueId.IsEmpty() || t.UniqueId == uniqueId));
        }

        /// <summary>
        /// 多个订单
        /// </summary>
        public List<ClientOrderTocEntity> GetOrders(List<string> orderIds)
        {
            return BaseRepository().FindList<ClientOrderTocEntity>(t => orderIds.Contains(t.OrderId) && t.DeleteMark != 1).ToList();
        }

        /// <summary>
        /// 保存订单状态（支付、完成、发货、取消、删除）
        /// </summary>
        public void EnabledOrder(ClientOrderTocEntity entity)
        {
            entity.ModifyDate = DateTime.Now;
            BaseRepository().Update(entity);
        }

        /// <summary>
        /// 批量保存订单与明细：已有的修改，没有的新增
        /// </summary>
        public void SaveBatchStoreOrderToc(List<ClientOrderTocEntity> entities, List<ClientOrderEntryTocEntity> entries, bool deleteEntries)
        {
            // Any failure rolls back the whole batch and rethrows the original exception.
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                foreach (var entity in entities)
                {
                    // Existence is checked by primary key: a stored OrderId is updated in full,
                    // otherwise the order is inserted. Entries follow the same rule by
                    // OrderEntryId.
                    if (db.FindEntity<ClientOrderTocEntity>(entity.OrderId) == null)
                        db.Insert(entity);
                    else
                        db.Update(entity);
                }
                foreach (var entry in entries ?? new List<ClientOrderEntryTocEntity>())
                {
                    if (db.FindEntity<ClientOrderEntryTocEntity>(entry.OrderEntryId) == null)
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
