namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 集团定制配置类型
    /// </summary>
    public enum ConfigType
    {
        /// <summary>
        /// 品牌定制
        /// </summary>
        品牌定制 = 1
    }
}
