/*
 * Maps markup category ids to base gold-price names, and back, using the
 * ProductPriceRelationEntity table in the WisdomStore database.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 加价品类与基础金价名称（BaseAU/AU750/BasePT...）的对应
    /// </summary>
    public static class GoldNameHeper
    {
        /// <summary>
        /// 全部对应关系
        /// </summary>
        public static List<ProductPriceRelationEntity> GetPriceRelationList()
        {
            // Every call reads the whole table from the database again with no caching, and both
            // lookups below call this.
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList<ProductPriceRelationEntity>().ToList();
        }

        /// <summary>
        /// 加价品类的基础金价名称（未配置时为足金 BaseAU）
        /// </summary>
        public static string GetBaseGoldName(string priceAddId)
        {
            // The id is matched without regard to case. No match, or a null GoldName, gives
            // "BaseAU".
            return GetPriceRelationList().FirstOrDefault(t => string.Equals(t.PriceAddId, priceAddId, StringComparison.OrdinalIgnoreCase))?.GoldName ?? "BaseAU";
        }

        /// <summary>
        /// 基础金价名称对应的加价品类
        /// </summary>
        /// <param name="goldName">基础金价名称</param>
        /// <param name="includeAll">为空名称时是否返回全部</param>
        public static List<string> GetPriceAddIdList(string goldName, bool includeAll)
        {
            // goldName is matched exactly and with case. With includeAll true and a null or empty
            // goldName, every PriceAddId is returned. With includeAll false, only rows whose
            // GoldName equals that null or empty value are returned.
            return GetPriceRelationList().Where(t => (includeAll && string.IsNullOrEmpty(goldName)) || t.GoldName == goldName)
                .Select(t => t.PriceAddId).ToList();
        }
    }
}
