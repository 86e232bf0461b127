namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 缓存键名
    /// </summary>
    public static partial class CacheKeyName
    {
        /// <summary>
        /// 客户公共配置
        /// </summary>
        public const string ClientPublicConfig = "ToolWcfService_ClientPublicConfig";
        /// <summary>
        /// 客户公共明细
        /// </summary>
        public const string CustomerPublicDetails = "ToolWcfService_CustomerPublicDetails";
    }
}
