/*
 * Queries and saves APP skins. It reads skin-to-store links to decide which skins a store may
 * choose and which it is using, and it saves a skin with its detail rows in one transaction. Every
 * query opens its own repository on the WisdomStoreDb connection, and ToRes converts the entities
 * into ResCommonAPPSkin results.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP皮肤
    /// </summary>
    public partial class CommonAPPSkinBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取皮肤
        /// </summary>
        public CommonAPPSkinEntity GetEntity(string keyValue)
        {
            // An empty key returns null without running a query.
            if (keyValue.IsEmpty())
                return null;
            return BaseRepository().FindEntity<CommonAPPSkinEntity>(keyValue);
        }

        /// <summary>
        /// 按条件获取皮肤
        /// </summary>
        public IEnumerable<CommonAPPSkinEntity> GetEntityByField(Expression<Func<CommonAPPSkinEntity, bool>> condition)
        {
            return BaseRepository().FindList(condition);
        }

        /// <summary>
        /// 门店可选的皮肤：有效的系统皮肤和门店关联过的皮肤
        /// </summary>
        /// <param name="queryJson">CustomerId</param>
        public IEnumerable<ResCommonAPPSkin> GetResAPPSkins(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // The customer id is read from the CustomerId query key; the second argument names
            // StoreCustomerId.
            string customerId = query.Value("CustomerId", "StoreCustomerId");
            // Only links that are not deleted count, and the HashSet removes duplicate skin ids.
            var linked = new HashSet<string>(BaseRepository().FindList<CommonAPPSkinLinkEntity>(t => t.StoreCustomerId == customerId && t.DeleteMark != 1).Select(t => t.APPSkinId));
            // A skin qualifies when it is not deleted and is either an enabled system skin or
            // linked to the store. A linked skin qualifies even if it is not a system skin or is
            // disabled.
            var skins = BaseRepository().FindList<CommonAPPSkinEntity>(t => t.DeleteMark != 1 && ((t.SystemMark == 1 && t.EnabledMark == 1) || linked.Contains(t.APPSkinId)));
            // Sorted by SortCode, with ties broken by CreateDate.
            return ToRes(skins.OrderBy(t => t.SortCode).ThenBy(t => t.CreateDate));
        }

        /// <summary>
        /// 门店正在使用的皮肤（未停用的关联，关联可按 StoreCustomerId 或 CustomerId 记）
        /// </summary>
        /// <param name="queryJson">CustomerId</param>
        public IEnumerable<ResCommonAPPSkin> GetCustomerAPPSkin(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Value("CustomerId", "StoreCustomerId");
            // A link can match through StoreCustomerId or CustomerId. Links with EnabledMark 0 or
            // DeleteMark 1 are left out.
            var links = BaseRepository().FindList<CommonAPPSkinLinkEntity>(t => (t.StoreCustomerId == customerId || t.CustomerId == customerId) && t.EnabledMark != 0 && t.DeleteMark != 1).Select(t => t.APPSkinId).ToList();
            // Results come in repository order, with no sorting.
            var skins = BaseRepository().FindList<CommonAPPSkinEntity>(t => links.Contains(t.APPSkinId) && t.DeleteMark != 1);
            return ToRes(skins);
        }

        /// <summary>
        /// 系统皮肤
        /// </summary>
        /// <param name="queryJson">IsDefault、CategoryId</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResCommonAPPSkin> GetSysAPPSkins(string queryJson, Pagination pagination)
        {
            var query = QueryJson.Parse(queryJson);
            // The optional IsDefault and CategoryId filters are always combined with enabled, not
            // deleted and system skin.
            var expression = LinqExtensions.True<CommonAPPSkinEntity>()
                .Equal(query, "IsDefault")
                .Equal(query, "CategoryId")
                .And(t => t.SystemMark == 1 && t.EnabledMark == 1 && t.DeleteMark != 1);
            var skins = pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination);
            return ToRes(skins);
        }

        /// <summary>
        /// 保存皮肤及其详情
        /// </summary>
        /// <param name="entity">皮肤</param>
        /// <param name="details">详情（主键为空的新增）</param>
        /// <param name="issys">1：皮肤为新建（由系统皮肤复制而来），新增；否则修改</param>
        public void SaveAPPSkinModel(CommonAPPSkinEntity entity, List<CommonAPPSkinDetailEntity> details, int issys)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                // With issys 1 the skin is always inserted. Otherwise it is inserted when its
                // APPSkinId is not found and updated when it is. APPSkinId is never generated
                // here, so the caller must set it before an insert.
                if (issys == 1 || db.FindEntity<CommonAPPSkinEntity>(entity.APPSkinId) == null)
                {
                    db.Insert(entity);
                }
                else
                {
                    db.Update(entity);
                }
                // A null details list is handled as empty.
                foreach (var detail in details ?? new List<CommonAPPSkinDetailEntity>())
                {
                    // Every detail row is pointed at the saved skin, which overwrites any
                    // APPSkinId it had before.
                    detail.APPSkinId = entity.APPSkinId;
                    // A detail with a blank id gets a new Guid and is inserted. A detail with an
                    // id is updated without an existence check, unlike the skin itself.
                    if (detail.APPSkinDetailId.IsEmpty())
                    {
                        detail.APPSkinDetailId = Guid.NewGuid().ToString();
                        db.Insert(detail);
                    }
                    else
                    {
                        db.Update(detail);
                    }
                }
                // The skin and all its details commit together; any exception rolls back
                // everything and is rethrown.
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Copies each skin into a new ResCommonAPPSkin with Mapper and returns a materialized
        /// list.
        /// </summary>
        private static List<ResCommonAPPSkin> ToRes(IEnumerable<CommonAPPSkinEntity> skins)
        {
            return skins.Select(t =>
            {
                var res = new ResCommonAPPSkin();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
