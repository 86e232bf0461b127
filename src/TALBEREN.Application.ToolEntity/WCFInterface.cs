/*
 * Generates login tokens and builds the cache key names under which a token's user data and user
 * identifier are stored.
 */
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口登录Token的缓存名称
    /// </summary>
    public static class WCFInterface
    {
        /// <summary>
        /// 生成新的Token
        /// </summary>
        public static string CreateToken()
        {
            // Format N gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 登录用户信息的缓存名
        /// </summary>
        /// <param name="token">Token（或用户标识）</param>
        /// <param name="customStr">自定义后缀</param>
        public static string CacheTokenName(string token, string customStr = "")
        {
            string name = "WCFInterface_Token_" + token;
            // A null or empty suffix leaves the name as is: token abc gives
            // WCFInterface_Token_abc, and suffix x gives WCFInterface_Token_abc_x.
            if (!string.IsNullOrEmpty(customStr))
            {
                name += "_" + customStr;
            }
            return name;
        }

        /// <summary>
        /// Token对应用户标识的缓存名
        /// </summary>
        public static string CacheKeyName(string token)
        {
            return "WCFInterface_Key_" + token;
        }
    }
}
