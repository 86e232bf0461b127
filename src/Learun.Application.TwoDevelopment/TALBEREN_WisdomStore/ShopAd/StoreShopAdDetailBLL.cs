/*
 * Reads shop-guide articles and adds cached interaction counts onto them. GetShopAdDetailModelList
 * filters articles that are enabled and not deleted by category and title keyword, then maps them
 * to response models. SaveInteraction loads an article through GetEntity, adds the counts from the
 * cache model and writes the whole entity back.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店导购文章
    /// </summary>
    public class StoreShopAdDetailBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取文章
        /// </summary>
        public ShopAdDetailEntity GetEntity(string keyValue)
        {
            // An empty key returns null without a query; SaveInteraction relies on this to skip
            // such ids.
            if (keyValue.IsEmpty())
                return null;
            return BaseRepository().FindEntity<ShopAdDetailEntity>(keyValue);
        }
    
        /// <summary>
        /// 获取类别下的有效文章（关键字查标题）
        /// </summary>
        /// <param name="queryJson">ShopAdCategoryId、KeyWords</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResShopAdDetailModel> GetShopAdDetailModelList(string queryJson, Pagination pagination)
        {
            var query = QueryJson.Parse(queryJson);
            // Only rows with DeleteMark other than 1 and EnabledMark 1 are returned.
            var expression = QueryJson.Where<ShopAdDetailEntity>(query, "ShopAdCategoryId").And(t => t.DeleteMark != 1 && t.EnabledMark == 1);
            string keyWords = query.Value("KeyWords");
            if (keyWords.IsNotEmpty())
                expression = expression.And(t => t.Title != null && t.Title.Contains(keyWords));
            // A null pagination returns every matching article unpaged.
            var list = pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination);
            return list.Select(t =>
            {
                var res = new ResShopAdDetailModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }

        /// <summary>
        /// 把缓存中的互动计数加到文章上
        /// </summary>
        public void SaveInteraction(string shopAdDetailId, ShopAdDetailRedisModel model)
        {
            var entity = GetEntity(shopAdDetailId);
            // Nothing is saved when the article is missing or no cache model was given.
            if (entity == null || model == null)
                return;
            // A null stored count counts as zero, e.g. VP null plus BrowseCount 5 gives 5, and VP
            // 10 plus 3 gives 13.
            entity.VP = (entity.VP ?? 0) + model.BrowseCount;
            entity.Likes = (entity.Likes ?? 0) + model.LikeCount;
            entity.Shares = (entity.Shares ?? 0) + model.SharesCount;
            BaseRepository().Update(entity);
        }
    }
}
