/*
 * Finds the product price relation for a price mechanism and gold type by reading the whole
 * relation list and taking the first row that matches. Callers pass an UpdatePriceMechanismInput
 * and get either that row or null.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 价格机制扩展
    /// </summary>
    public static class PriceMechanismExtensions
    {
        /// <summary>
        /// 价格机制与成色对应的加价品类（无对应时为空）
        /// </summary>
        public static ProductPriceRelationEntity GetUpdatePriceMechanismOutput(this UpdatePriceMechanismInput input)
        {
            // A relation whose GoldTypeId is null or empty matches any input gold type. When both
            // such a row and an exact gold-type row qualify, whichever comes first in the list is
            // returned. Null is returned when no relation has the mechanism id.
            return ProductData.Db().FindList<ProductPriceRelationEntity>().FirstOrDefault(t =>
                string.Equals(t.PriceMechanismId, input.PriceMechanismId, StringComparison.OrdinalIgnoreCase)
                && (t.GoldTypeId == null || t.GoldTypeId == "" || string.Equals(t.GoldTypeId, input.GoldTypeId, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
