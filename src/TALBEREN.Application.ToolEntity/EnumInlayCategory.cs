namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 镶嵌分类（首页品类数据类型）
    /// </summary>
    public enum EnumInlayCategory
    {
        /// <summary>
        /// 镶嵌
        /// </summary>
        镶嵌 = 1,

        /// <summary>
        /// 形状
        /// </summary>
        形状 = 2,

        /// <summary>
        /// 类型
        /// </summary>
        类型 = 3
    }
}
