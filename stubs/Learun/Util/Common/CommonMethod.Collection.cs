// Stand-in for Learun.Util.Common (the company's common library): CommonMethod, the member that CollectionService calls.
namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static partial class CommonMethod
    {
        /// <summary>
        /// 客户端应用编号转为采集数据的应用编号（21 微金 → 11，22 足金 → 12；其余不变）
        /// </summary>
        /// <param name="clientAppId">请求头 AppId</param>
        /// <param name="appId">采集数据应用编号</param>
        public static void ConvertToAppId(string clientAppId, ref int? appId)
        {
            switch (clientAppId)
            {
                case "21":
                    appId = 11;
                    break;
                case "22":
                    appId = 12;
                    break;
            }
        }
    }
}
