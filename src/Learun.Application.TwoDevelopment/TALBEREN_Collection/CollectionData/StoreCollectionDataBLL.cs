/*
 * Reads and writes browse records in the store database and builds two summaries: per-product
 * browse history for a store, and per-dictionary row counts for a tenant. Each method opens its
 * own repository through Db(), so separate calls share no unit of work. GetCollectionDataModels
 * gets dictionary names from StoreCollectionDicBLL, passing it the same query JSON so both read
 * the same TenantId.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_Collection
{
    /// <summary>
    /// 采集数据
    /// </summary>
    public class StoreCollectionDataBLL
    {
        /// <summary>
        /// Builds a new repository on the store connection on every call, and no instance is kept
        /// between calls.
        /// </summary>
        private IRepository Db()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 按条件取采集数据
        /// </summary>
        public IEnumerable<CollectionDataEntity> GetEntitysByField(Expression<Func<CollectionDataEntity, bool>> expression)
        {
            return Db().FindList(expression);
        }

        /// <summary>
        /// 保存一批采集数据（新增）
        /// </summary>
        public void SaveCollectionDataModel(List<CollectionDataEntity> list)
        {
            // When IsNotEmptyList reports false, the method returns without writing anything.
            if (!list.IsNotEmptyList())
            {
                return;
            }
            foreach (var item in list)
            {
                // Create gives each row a new GUID and the current time before the single batch
                // insert. Any id or date the caller set is overwritten.
                item.Create();
            }
            Db().Insert(list);
        }

        /// <summary>
        /// 保存采集数据：主键为空时新增，否则修改
        /// </summary>
        public void SaveEntity(string keyValue, CollectionDataEntity entity)
        {
            // An empty key means insert, and Create assigns the id. Otherwise the given key
            // replaces the entity's id so the update targets that row.
            if (keyValue.IsEmpty())
            {
                entity.Create();
                Db().Insert(entity);
            }
            else
            {
                entity.CollectionDataId = keyValue;
                Db().Update(entity);
            }
        }

        /// <summary>
        /// 浏览历史：门店的商品浏览记录（类别 1 微金、2 足金，访客，时间）按商品汇总，默认最近浏览的在前
        /// </summary>
        public IEnumerable<ResBrowseHistory> GetBrowseHistory(ReqBrowseProduct data, Pagination pagination)
        {
            var expression = LinqExtensions.True<CollectionDataEntity>();
            // Rows with a null or empty DataValue are excluded because DataValue becomes the
            // product id used as the group key.
            expression = expression.And(t => t.CustomerId == data.CustomerId && t.DataValue != null && t.DataValue != "");
            // Category 1 maps to AppId 11 and 2 to AppId 12. Any other value adds no app filter.
            if (data.Category == 1)
            {
                expression = expression.And(t => t.AppId == 11);
            }
            else if (data.Category == 2)
            {
                expression = expression.And(t => t.AppId == 12);
            }
            // The visitor filter applies only when a VisitorId is supplied.
            if (!data.VisitorId.IsEmpty())
            {
                expression = expression.And(t => t.CustomerSonId == data.VisitorId);
            }
            // Rows outside the requested date range are dropped by BrowseFilter.InDateRange, then
            // grouped by product. For example, views of product A at 09:00, 10:00 and 11:00 give
            // one row A with Pageviews 3 and CreateDate 11:00. Rows are sorted by latest view
            // first.
            var list = Db().FindList(expression).Where(t => BrowseFilter.InDateRange(data, t.CreateDate))
                .GroupBy(t => t.DataValue)
                .Select(t => new ResBrowseHistory
                {
                    ProductId = t.Key,
                    Pageviews = t.Count(),
                    CreateDate = t.Max(n => n.CreateDate)
                })
                .OrderByDescending(t => t.CreateDate);
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 门店的采集数据按字典汇总
        /// </summary>
        /// <param name="queryJson">查询条件 {TenantId}</param>
        public IEnumerable<CollectionDataModel> GetCollectionDataModels(string queryJson)
        {
            var queryParam = queryJson.IsEmpty() ? new JObject() : queryJson.ToJObject();
            // A missing TenantId leaves tenantId null, and that null is used unchanged in the
            // CustomerId comparison.
            string tenantId = (string)queryParam["TenantId"];
            // ToList loads the dictionaries once, so each group's name lookup scans memory. A
            // DicId with no matching dictionary gets a null DicName.
            var dics = new StoreCollectionDicBLL().GetCollectionDicModels(queryJson).ToList();
            // Groups by DicId, with a null DicId forming its own group, and puts the largest
            // RowCnt first.
            return Db().FindList<CollectionDataEntity>(t => t.CustomerId == tenantId)
                .GroupBy(t => t.DicId)
                .Select(t => new CollectionDataModel
                {
                    DicId = t.Key,
                    DicName = dics.FirstOrDefault(d => d.DicId == t.Key)?.DicName,
                    RowCnt = t.Count()
                })
                .OrderByDescending(t => t.RowCnt)
                .ToList();
        }
    }
}
