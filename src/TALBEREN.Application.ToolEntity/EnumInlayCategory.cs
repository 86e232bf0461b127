namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 镶嵌分类（首页品类数据类型，ZJDataInfo.GetIndexGeneralCategoryModel 的 DataType）
    /// </summary>
    public enum EnumInlayCategory
    {
        /// <summary>
        /// 镶嵌（钻石镶嵌首页推荐）
        /// </summary>
        镶嵌 = 71,

        /// <summary>
        /// 形状（款式分类）
        /// </summary>
        形状 = 21,

        /// <summary>
        /// 类型（款式品类）
        /// </summary>
        类型 = 11
    }
}
