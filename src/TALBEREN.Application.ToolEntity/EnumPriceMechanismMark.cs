namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 价格机制标记
    /// </summary>
    public enum EnumPriceMechanismMark
    {
        /// <summary>
        /// 本地计算
        /// </summary>
        本地计算 = 1,
        /// <summary>
        /// 拉取接口
        /// </summary>
        拉取接口 = 2
    }
}
