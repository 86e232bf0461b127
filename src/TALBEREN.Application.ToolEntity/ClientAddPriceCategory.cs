namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 加价类别
    /// </summary>
    public enum ClientAddPriceCategory
    {
        /// <summary>
        /// AddPriceCategoryByPrice
        /// </summary>
        AddPriceCategoryByPrice = 1,
        /// <summary>
        /// AddPriceCategoryByWeightPrice
        /// </summary>
        AddPriceCategoryByWeightPrice = 2,
        /// <summary>
        /// AddPriceCategoryByNoWeightPrice
        /// </summary>
        AddPriceCategoryByNoWeightPrice = 3
    }
}
