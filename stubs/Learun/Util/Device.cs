// Stand-in for Learun.Util.Device (Learun's request device codes).
namespace Learun.Util
{
    /// <summary>
    /// 请求设备
    /// </summary>
    public enum Device
    {
        /// <summary>
        /// 微信
        /// </summary>
        WX = 5
    }
}
