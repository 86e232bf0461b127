namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 专题分类的数据分类（与 TjCommon.ConvertSearchKey 的取值一致）
    /// </summary>
    public enum EnumDataCategory
    {
        /// <summary>
        /// 客户专属（平台配置，数据即分类本身）
        /// </summary>
        Platform = 1,

        /// <summary>
        /// 金种（成色）
        /// </summary>
        Classify = 5
    }
}
