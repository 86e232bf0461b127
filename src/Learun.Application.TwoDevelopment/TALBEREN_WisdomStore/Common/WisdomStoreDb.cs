namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 智慧门店数据库
    /// </summary>
    internal static class WisdomStoreDb
    {
        /// <summary>
        /// 连接字符串名称（Web.config connectionStrings）
        /// </summary>
        public const string ConnName = "WisdomStore";
    }
}
