/*
 * Returns the shop-guide article categories that are enabled and not deleted, filtered by the
 * ChannelId and ShopAdCategoryId query keys.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店小程序导购文章类别
    /// </summary>
    public class StoreShopAdCategoryBLL
    {
        /// <summary>
        /// 获取有效的类别
        /// </summary>
        /// <param name="queryJson">ChannelId、ShopAdCategoryId</param>
        public IEnumerable<ShopAdCategoryEntity> GetList(string queryJson)
        {
            // The condition that QueryJson.Where builds from the two keys is narrowed to rows with
            // DeleteMark other than 1 and EnabledMark equal to 1.
            var expression = QueryJson.Where<ShopAdCategoryEntity>(QueryJson.Parse(queryJson), "ChannelId", "ShopAdCategoryId")
                .And(t => t.DeleteMark != 1 && t.EnabledMark == 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression);
        }
    }
}
