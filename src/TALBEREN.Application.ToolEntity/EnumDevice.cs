namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 请求设备
    /// </summary>
    public enum EnumDevice
    {
        /// <summary>
        /// 安卓
        /// </summary>
        Android = 1,

        /// <summary>
        /// 苹果
        /// </summary>
        IOS = 2,

        /// <summary>
        /// 门店
        /// </summary>
        Store = 6,

        /// <summary>
        /// 智慧门店
        /// </summary>
        wisdomStore = Store,

        /// <summary>
        /// WCF 服务
        /// </summary>
        wcf = 8
    }
}
