namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 现货字典类别
    /// </summary>
    public enum TalberenDicTypeEnum
    {
        /// <summary>
        /// 主石
        /// </summary>
        主石 = 1,
        /// <summary>
        /// 颜色
        /// </summary>
        颜色 = 2,
        /// <summary>
        /// 净度
        /// </summary>
        净度 = 3,
        /// <summary>
        /// 尺寸
        /// </summary>
        尺寸 = 4
    }
}
