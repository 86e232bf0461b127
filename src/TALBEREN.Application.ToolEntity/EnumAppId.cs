namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 应用
    /// </summary>
    public enum EnumAppId
    {
        /// <summary>
        /// HjFoxModels
        /// </summary>
        HjFoxModels = 31
    }
}
