/*
 * Checks the v1 token headers of the current request and resolves the cached client for them. The
 * constructor snapshots the headers through HeadderInfo. Check then optionally verifies an MD5
 * signature and a time window. Next it looks up the token's key string in the cache and uses it to
 * load a ClientEntity. The cache names come from WCFInterface, and TokenExpireTime uses the same
 * client cache entry.
 */
using TALBEREN.Application.ToolEntity;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Loger;
using Learun.Util;
using System;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public class V1SignCheck : WcfValidate
    {
        private string AppSecret = Config.GetValue("AppSecret");
        private IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary>
        /// Filled once in the constructor, so an instance belongs to the request it was created in.
        /// </summary>
        public TokenEntity tokenEntiry = new TokenEntity();
        Log _logger = LogFactory.GetLogger("Inte");

        //是否签名验证
        private bool InteIsSign = Config.GetValue("InteIsSign").ToBool();
        /// <summary>
        /// Kept as a raw string; only the exact value "true" turns the time check on.
        /// </summary>
        private string IsCheckTime = Config.GetValue("IsCheckTime");
        public V1SignCheck()
        {
            tokenEntiry = new HeadderInfo().GetHender;
        }

        public override TokenCheck<ClientEntity> Check()
        {
            TokenCheck<ClientEntity> rtObj = new TokenCheck<ClientEntity>();
            //重构新增验证
            if (tokenEntiry == null || string.IsNullOrEmpty(tokenEntiry.Token))
            {
                rtObj.Code = EnumCode.GLOBALTOKENEXPIRE;//1005
                rtObj.Msg = "Token不存在！";
                return rtObj;
            }
            // Field names and values are joined without separators and then uppercased before
            // hashing.
            string sign = "Token=" + tokenEntiry.Token + "AppId=" + tokenEntiry.AppId + "Time=" + tokenEntiry.Time + "AppSecret=" + AppSecret;
            sign = sign.ToUpper();
            sign = Md5Helper.Encrypt(sign, 32);
            //签名验证
            if (InteIsSign)
            {
                // Compared case-insensitively, so a lowercase or uppercase hex sign both match.
                if (sign.ToUpper() != tokenEntiry.Sign.ToUpper())
                {
                    rtObj.Code = EnumCode.GLOBALINVALIDSIGN;
                    rtObj.Msg = "签名不正确！";
                    return rtObj;
                }
            }

            //时间验证
            if (IsCheckTime == "true")
            {
                string strCheckTime = Config.GetValue("CheckTime"); //默认十秒
                int checkTime = 0;
                // Falls back to 10 when CheckTime is missing or not an integer.
                if (!int.TryParse(strCheckTime, out checkTime))
                {
                    checkTime = 10;
                }

                if (Math.Abs(TjCommon.Gettime("0", 6) - tokenEntiry.Time.ToInt()) > checkTime)
                {
                    rtObj.Code = EnumCode.INVALIDTIMEDIFFERENCE;//1001
                    rtObj.Msg = "验证超时。";
                    return rtObj;
                }
            }

            rtObj.Data = new ClientEntity();
            // The cached string under the key name either is a token alone or has the form
            // "token,custom".
            string uinfo = ChekEncode(tokenEntiry.Token);

            if (uinfo != null && uinfo.IndexOf(',') > -1)
            {
                // For the cached value "abc,web", the client is looked up with ChekClient("abc",
                // "web"). Only the first two parts are used.
                string[] toenArry = uinfo.Split(',');
                rtObj.Data = ChekClient(toenArry[0], toenArry[1]);
            }
            else
            {
                rtObj.Data = ChekClient(uinfo, "");
            }
            // Fails when either cache lookup found nothing.
            if (rtObj.Data == null || uinfo.IsEmpty())
            {
                rtObj.Code = EnumCode.GLOBALTOKENEXPIRE;//1005
                rtObj.Msg = "Token失效过期！";
                return rtObj;
            }
            return rtObj;
        }
        public string GetCacheName(string Token, string customStr = "")
        {
            // The client entry's name depends on both the token and the optional custom part.
            return WCFInterface.CacheTokenName(Token, customStr);
        }
        /// <summary>
        /// 获得缓存的key名字
        /// </summary>
        /// <param name="Token"></param>
        /// <returns></returns>
        public string GetCacheKeyName(string Token)
        {
            return WCFInterface.CacheKeyName(Token);
        }

        public override ClientEntity ChekClient(string Token, string customStr = "")
        {
            ClientEntity rtObj = new ClientEntity();
            // Returns whatever the cache holds under that name, which may be null; the new object
            // above is discarded.
            rtObj = redisCache.GetCache<ClientEntity>(GetCacheName(Token, customStr));
            return rtObj;
        }

        public string ChekEncode(string Token)
        {
            return redisCache.GetCache<string>(GetCacheKeyName(Token));
        }
        /// <summary>
        /// 获得token的过期时间
        /// </summary>
        /// <param name="Token"></param>
        /// <returns></returns>
        public override int TokenExpireTime(string Token)
        {
            // Uses an empty custom part, so entries stored with a custom suffix are not found
            // here.
            var tokenCache = GetCacheName(Token);
            int rtInt = 0;
            var rtObj = redisCache.GetCache<ClientEntity>(tokenCache);
            if (rtObj != null)
            {
                // Seconds left, truncated by the cast: 90.7 seconds left gives 90. The value is
                // negative once expired, and 0 is returned when nothing is cached.
                rtInt = (int)(rtObj.ExpireTime - System.DateTime.Now).TotalSeconds;
            }

            return rtInt;
        }
    }
}
