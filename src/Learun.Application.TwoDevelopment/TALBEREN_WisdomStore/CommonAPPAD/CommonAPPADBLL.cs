/*
 * Reads advertisements and saves an advertisement together with its information content in a
 * single transaction.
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
    /// 公共广告
    /// </summary>
    public class CommonAPPADBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取广告
        /// </summary>
        public CommonAPPADEntity GetEntity(string keyValue)
        {
            // Unlike the other GetEntity methods, an empty key is passed on to the repository
            // without a check.
            return BaseRepository().FindEntity<CommonAPPADEntity>(keyValue);
        }

        /// <summary>
        /// 获取广告列表
        /// </summary>
        /// <param name="pagination">分页</param>
        /// <param name="queryJson">APPADId、CustomerId、GlobalMark、CategoryId、ADLinkMark、SystemMark、DeleteMark、EnabledMark</param>
        public IEnumerable<ResCommonAPPAD> GetResCommonAPPAD(Pagination pagination, string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // The filter starts from LinqExtensions.True, which matches every row, and each
            // chained Equal call works on one of the listed query keys.
            var expression = LinqExtensions.True<CommonAPPADEntity>()
                .Equal(query, "APPADId")
                .Equal(query, "CustomerId", "StoreCustomerId")
                .Equal(query, "GlobalMark")
                .Equal(query, "CategoryId")
                .Equal(query, "ADLinkMark")
                .Equal(query, "SystemMark")
                .Equal(query, "DeleteMark")
                .Equal(query, "EnabledMark");
            // A null pagination returns every matching row; otherwise one page is read.
            var list = pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination);
            // Each entity is copied into a new ResCommonAPPAD by Mapper, and ToList reads the
            // results right away.
            return list.Select(t =>
            {
                var res = new ResCommonAPPAD();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }

        /// <summary>
        /// 保存广告及其资讯内容：主键为空的新增，否则修改
        /// </summary>
        public void SaveAPPADModel(CommonAPPADModel model)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                var content = model.ActivityContentMainEntity;
                // Content is saved only when it has an id or a title. A blank form leaves the
                // advertisement's ADLinkUrl as it was.
                if (content != null && (content.ActivityContentMainId.IsNotEmpty() || content.Title.IsNotEmpty()))
                {
                    // This is an upsert. A blank id or an id that is not in the table means
                    // insert, and a supplied unknown id is kept as the new key. Only a found id
                    // leads to an update.
                    if (content.ActivityContentMainId.IsEmpty() || db.FindEntity<ActivityContentMainEntity>(content.ActivityContentMainId) == null)
                    {
                        content.ActivityContentMainId = content.ActivityContentMainId.IsEmpty() ? Guid.NewGuid().ToString() : content.ActivityContentMainId;
                        db.Insert(content);
                    }
                    else
                    {
                        db.Update(content);
                    }
                    // 广告链接到资讯内容
                    model.CommonAPPADEntity.ADLinkUrl = content.ActivityContentMainId;
                }
                // The content is saved first so that its id is known before the advertisement is
                // written. CommonAPPADEntity is dereferenced without a null check.
                var ad = model.CommonAPPADEntity;
                if (ad.APPADId.IsEmpty() || db.FindEntity<CommonAPPADEntity>(ad.APPADId) == null)
                {
                    ad.APPADId = ad.APPADId.IsEmpty() ? Guid.NewGuid().ToString() : ad.APPADId;
                    db.Insert(ad);
                }
                else
                {
                    db.Update(ad);
                }
                // Both records are committed together; any exception rolls back both and is
                // rethrown.
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }
    }
}
