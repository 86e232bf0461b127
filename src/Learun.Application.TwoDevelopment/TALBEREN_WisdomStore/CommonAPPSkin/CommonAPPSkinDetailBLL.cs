/*
 * Reads, saves and batch-edits APP skin detail rows, which belong to a skin through APPSkinId and
 * are told apart by ScenesId. Every read leaves out rows with DeleteMark 1 and sorts by SortCode.
 * The style methods go through GetStyleDetail: it finds the store's active skin link, then the
 * style-and-colour detail of that skin, and creates that detail if it is missing. The caller then
 * writes one field and saves through SaveEntity. Each BaseRepository call opens a new repository
 * on the WisdomStore connection, so only SaveBatch runs its steps in one transaction.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP皮肤详情
    /// </summary>
    public partial class CommonAPPSkinDetailBLL
    {
        /// <summary>
        /// 样式配色模块的场景编号
        /// </summary>
        public const string StyleScenesId = "APPSkinStyleInfo";

        /// <summary>
        /// A new repository is built on every call, so separate calls do not share a transaction.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取皮肤详情
        /// </summary>
        /// <param name="queryJson">APPSkinId</param>
        public IEnumerable<CommonAPPSkinDetailEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = LinqExtensions.True<CommonAPPSkinDetailEntity>()
                .Equal(query, "APPSkinId")
                .And(t => t.DeleteMark != 1);
            // The filter runs on the APPSkinId key from queryJson, and the results are then sorted
            // by SortCode.
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 获取皮肤的全部详情
        /// </summary>
        public List<CommonAPPSkinDetailEntity> GetListByAPPSkinId(string aPPSkinId)
        {
            return BaseRepository().FindList<CommonAPPSkinDetailEntity>(t => t.APPSkinId == aPPSkinId && t.DeleteMark != 1).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 获取皮肤详情
        /// </summary>
        /// <param name="pagination">分页</param>
        /// <param name="queryJson">APPSkinId（或 SearchValue）、APPSkinDetailId、ScenesIds</param>
        public IEnumerable<ResCommonAPPSkinDetail> GetResAPPSkins(Pagination pagination, string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = LinqExtensions.True<CommonAPPSkinDetailEntity>()
                .Equal(query, "APPSkinId")
                .Equal(query, "SearchValue", "APPSkinId")
                .Equal(query, "APPSkinDetailId")
                .And(t => t.DeleteMark != 1);
            // ScenesIds may be a JSON array or a comma-separated string; a missing or null value
            // adds no scene filter.
            JToken scenes = query["ScenesIds"];
            if (scenes != null && scenes.Type != JTokenType.Null)
            {
                // For example, "a,,b" splits to "a", "", "b", and the blank entry is dropped on
                // the next line, leaving "a" and "b".
                List<string> ids = scenes.Type == JTokenType.Array ? scenes.ToObject<List<string>>() : scenes.ToString().Split(',').ToList();
                ids = ids.Where(t => t.IsNotEmpty()).ToList();
                // If every entry was blank, the scene filter is skipped instead of matching
                // nothing.
                if (ids.Count > 0)
                    expression = expression.And(t => ids.Contains(t.ScenesId));
            }
            // When pagination is given, the page is fetched first and the SortCode sort below runs
            // in memory. That sort only orders the rows inside the returned page.
            var list = pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination);
            return list.OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResCommonAPPSkinDetail();
                // Mapper fills the response model from the entity row.
                t.Mapper(ref res);
                return res;
            }).ToList();
        }

        /// <summary>
        /// 保存皮肤详情：主键为空时新增，否则修改
        /// </summary>
        public void SaveEntity(string keyValue, CommonAPPSkinDetailEntity entity)
        {
            // An empty key means insert. Any APPSkinDetailId already set on the entity is replaced
            // by a new Guid.
            if (keyValue.IsEmpty())
            {
                // The generated id is written back onto the caller's object, so GetStyleDetail's
                // new detail can be updated right after by its id.
                entity.APPSkinDetailId = Guid.NewGuid().ToString();
                // A CreateDate or DeleteMark the caller set is kept; only null ones get defaults.
                entity.CreateDate = entity.CreateDate ?? DateTime.Now;
                entity.DeleteMark = entity.DeleteMark ?? 0;
                BaseRepository().Insert(entity);
            }
            else
            {
                // On update, keyValue decides which row is written and overrides the entity's own
                // id.
                entity.APPSkinDetailId = keyValue;
                entity.ModifyDate = DateTime.Now;
                BaseRepository().Update(entity);
            }
        }

        /// <summary>
        /// 批量修改皮肤详情（按详情ID）
        /// </summary>
        public void SaveBatch(List<ResCommonAPPSkinDetail> list)
        {
            // All updates share one transaction: if any item throws, none of the edits are kept.
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                // A null list is treated as empty, so the transaction commits with no changes.
                foreach (var item in list ?? new List<ResCommonAPPSkinDetail>())
                {
                    var entity = db.FindEntity<CommonAPPSkinDetailEntity>(item.APPSkinDetailId);
                    // Ids with no matching row are skipped without error.
                    if (entity == null)
                        continue;
                    // The request item is mapped onto the loaded row, so only the values the item
                    // carries change on the stored record.
                    item.Mapper(ref entity);
                    entity.ModifyDate = DateTime.Now;
                    db.Update(entity);
                }
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                // A bare throw rethrows the exception with its original stack after rollback.
                throw;
            }
        }

        /// <summary>
        /// 更改门店使用的样式（门店当前皮肤的样式配色模块的 SkinValue）
        /// </summary>
        public void UpdateAPPSkinStyleInfo(string customerId, string styleId)
        {
            // This may first insert the detail row and then update it on the next line, so it
            // takes two writes for a store that had no style detail.
            var detail = GetStyleDetail(customerId);
            detail.SkinValue = styleId;
            SaveEntity(detail.APPSkinDetailId, detail);
        }

        /// <summary>
        /// 更改门店的主题颜色（门店当前皮肤的样式配色模块的 ValueA）
        /// </summary>
        public bool UpdateThemeColor(string customerId, string themeColorCode)
        {
            // An empty colour returns false with no database access. A store with no skin link
            // still throws from GetStyleDetail.
            if (themeColorCode.IsEmpty())
                return false;
            var detail = GetStyleDetail(customerId);
            detail.ValueA = themeColorCode;
            SaveEntity(detail.APPSkinDetailId, detail);
            return true;
        }

        /// <summary>
        /// 门店当前皮肤的样式配色模块（没有时新建）
        /// </summary>
        private CommonAPPSkinDetailEntity GetStyleDetail(string customerId)
        {
            // The id can match either StoreCustomerId or CustomerId. The link must have
            // EnabledMark other than 0 and must not be deleted. With no ordering, which link is
            // taken when several match is not fixed.
            var link = BaseRepository().FindList<CommonAPPSkinLinkEntity>(t => (t.StoreCustomerId == customerId || t.CustomerId == customerId) && t.EnabledMark != 0 && t.DeleteMark != 1).FirstOrDefault();
            if (link == null)
                throw new Exception("门店未设置皮肤");
            // Only non-deleted details of that skin are searched for the APPSkinStyleInfo scene.
            var detail = GetListByAPPSkinId(link.APPSkinId).FirstOrDefault(t => t.ScenesId == StyleScenesId);
            if (detail == null)
            {
                // The new detail starts enabled; SaveEntity then gives it an id, a CreateDate and
                // DeleteMark 0.
                detail = new CommonAPPSkinDetailEntity { APPSkinId = link.APPSkinId, ScenesId = StyleScenesId, EnabledMark = 1 };
                SaveEntity(null, detail);
            }
            return detail;
        }
    }
}
