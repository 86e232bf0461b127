/*
 * Static pass-throughs that let code in this namespace call StoreCommon helpers without qualifying
 * them. Each method forwards its argument unchanged to Common.StoreCommon.
 */
using TALBEREN.Application.ToolEntity;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 门店公共服务类与静态帮助类（TALBEREN.Application.ToolWcfService.Common.StoreCommon）同名：
    /// 在本命名空间里写 StoreCommon.GetCurrAppId(...) 的各部分先找到本类，故由本类转给帮助类
    /// </summary>
    public partial class StoreCommon
    {
        /// <summary>
        /// 当前请求的应用ID
        /// </summary>
        public static int GetCurrAppId(RequestHead<ClientEntity> client)
        {
            // The Common. prefix is required here, because an unqualified StoreCommon would bind
            // to this class and call itself without end.
            return Common.StoreCommon.GetCurrAppId(client);
        }

        /// <summary>
        /// 当前请求的应用ID
        /// </summary>
        public static int GetCurrAppId(StoreBaseEntity client)
        {
            // Which overload runs is chosen at compile time by the argument's declared type.
            return Common.StoreCommon.GetCurrAppId(client);
        }

        /// <summary>
        /// 当前请求的品类ID
        /// </summary>
        public static int GetCategoryId(RequestHead<ClientEntity> client)
        {
            // Returns whatever the helper returns for this request head.
            return Common.StoreCommon.GetCategoryId(client);
        }

        /// <summary>
        /// 链接加密后缀
        /// </summary>
        public static string GetLinkSuffix(RequestHead<ClientEntity> client)
        {
            // The suffix is passed through unchanged.
            return Common.StoreCommon.GetLinkSuffix(client);
        }
    }
}
