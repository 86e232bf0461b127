namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 皮肤样式的场景、参数编码
    /// </summary>
    public enum ThemeColorEnums
    {
        /// <summary>
        /// 样式配色模块
        /// </summary>
        APPSkinStyleInfo,

        /// <summary>
        /// 店招背景图
        /// </summary>
        StoreSignBackGroundImg
    }
}
