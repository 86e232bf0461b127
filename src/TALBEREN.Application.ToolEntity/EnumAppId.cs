namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 客户端应用（StoreCommon.GetCurrAppId 的取值）
    /// </summary>
    public enum EnumAppId
    {
        /// <summary>
        /// 新版现享（AppId 22、23、32、33）
        /// </summary>
        HjFoxModels = 1,

        /// <summary>
        /// 新版充电柜（AppId 21、31）
        /// </summary>
        ChargingCabinet = 2,

        /// <summary>
        /// 微信小程序
        /// </summary>
        微信小程序 = 2
    }
}
