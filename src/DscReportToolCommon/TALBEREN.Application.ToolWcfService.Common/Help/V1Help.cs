/*
 * Checks the client request header held in the instance's client field and returns it with a
 * result code and message set. Each Verification method runs three steps in order: an optional
 * clock-skew check, an MD5 signature check over token, app id, time and the configured secret,
 * and, in the first two methods, a token lookup in the shared cache that fills client.Data.
 * Verification and Verification2 report a failure by setting Code and Msg and returning early.
 * VerificationSign throws instead and skips the token lookup.
 */
using TALBEREN.Application.ToolEntity;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System;

namespace TALBEREN.Application.ToolWcfService.Common.Help
{
    /// <summary>
    /// 请求头的帮助类
    /// </summary>
    public class VerificationHelp
    {
        /// <summary>
        /// Filled once per instance when it is created, so every call on the same instance checks
        /// and changes the same header object.
        /// </summary>
        public RequestHead<ClientEntity> client = new HeadderInfo().GetHender;

        /// <summary>
        /// These static settings are read once, when the type is first used; later changes to the
        /// configuration are not seen.
        /// </summary>
        public static string AppSecret = Config.GetValue("AppSecret");
        public static IStackCache redisCache = CacheFactory.StackCaChe();

        //私人调用第三方校验
        public static bool InteIsSign = Config.GetValue("InteIsSign").ToBool();

        public static bool IsCheckTime = Config.GetValue("IsCheckTime").ToBool();
        /// <summary>
        /// A non-null result does not mean success: callers must check Code, because every failure
        /// returns the same header with Code and Msg set.
        /// </summary>
        public RequestHead<ClientEntity> Verification()
        {
            //重构新增验证
            if (client == null || string.IsNullOrEmpty(client.Token))
            {
                client.Code = EnumCode.FAIL;
                client.Msg = "Token不存在!";
                return client;
            }

            if (IsCheckTime)
            {
                // If CheckTime is missing or not an integer, the limit falls back to 10.
                string strCheckTime = Config.GetValue("CheckTime"); //默认十秒
                int checkTime = 0;
                if (!int.TryParse(strCheckTime, out checkTime))
                {
                    checkTime = 10;
                }

                // Fails when the server and client times differ by more than the limit in either
                // direction, e.g. 1000 against a client Time of 985 gives 15 > 10.
                if (Math.Abs(TjCommon.Gettime("0", 6) - client.Time.ToInt()) > checkTime)
                {
                    client.Code = EnumCode.INVALIDTIMEDIFFERENCE;
                    client.Msg = "验证超时。";

                    return client;
                }
            }

            // The text is built in a fixed order and upper-cased before hashing, so the client
            // must hash exactly the same upper-cased string; the hash is worked out even when the
            // sign check is turned off.
            string sign = "Token=" + client?.Token + "AppId=" + client?.AppId + "Time=" + client?.Time + "AppSecret=" + AppSecret;
            sign = sign.ToUpper();
            sign = Md5Helper.Encrypt(sign, 32);
            //签名验证
            if (InteIsSign)
            {
                // Both sides are upper-cased, so the hash and client.Sign are compared without
                // regard to case.
                if (sign.ToUpper() != client.Sign.ToUpper())
                {
                    client.Code = EnumCode.GLOBALINVALIDSIGN;//1003
                    client.Msg = "签名不正确!";
                    return client;
                }
            }


            client.Data = new ClientEntity();
            // The cached value stored under the token's key name gives the cache name for the
            // client entity.
            string uinfo = ChekEncode(client.Token);

            // For "abc,x" the client is looked up as ChekClient("abc", "x"); any parts after the
            // second are ignored.
            if (uinfo != null && uinfo.IndexOf(',') > -1)
            {
                string[] toenArry = uinfo.Split(',');
                client.Data = ChekClient(toenArry[0], toenArry[1]);
            }
            else
            {
                client.Data = ChekClient(uinfo, "");
            }

            // A missing cache key or a missing client entity both count as an expired token, and
            // Data is cleared so no partial entity is returned.
            if (client.Data == null || uinfo.IsEmpty())
            {
                client.Code = EnumCode.GLOBALTOKENEXPIRE;
                client.Data = null;
                client.Msg = "Token失效过期!";
                return client;
            }
            return client;
        }
        /// <summary>
        /// Works the same as Verification, except for which code is set when the token lookup
        /// fails.
        /// </summary>
        public RequestHead<ClientEntity> Verification2()
        {
            //重构新增验证
            if (client == null || string.IsNullOrEmpty(client.Token))
            {
                client.Code = EnumCode.FAIL;
                client.Msg = "Token不存在!";
                return client;
            }

            if (IsCheckTime)
            {
                string strCheckTime = Config.GetValue("CheckTime"); //默认十秒
                int checkTime = 0;
                if (!int.TryParse(strCheckTime, out checkTime))
                {
                    checkTime = 10;
                }

                if (Math.Abs(TjCommon.Gettime("0", 6) - client.Time.ToInt()) > checkTime)
                {
                    client.Code = EnumCode.INVALIDTIMEDIFFERENCE;
                    client.Msg = "验证超时。";
                    return client;
                }
            }

            string sign = "Token=" + client?.Token + "AppId=" + client?.AppId + "Time=" + client?.Time + "AppSecret=" + AppSecret;
            sign = sign.ToUpper();
            sign = Md5Helper.Encrypt(sign, 32);
            //签名验证
            if (InteIsSign)
            {
                if (sign.ToUpper() != client.Sign.ToUpper())
                {
                    client.Code = EnumCode.GLOBALINVALIDSIGN;
                    client.Msg = "签名不正确!";
                    return client;
                }
            }

            client.Data = new ClientEntity();
            string uinfo = ChekEncode(client.Token);

            if (uinfo != null && uinfo.IndexOf(',') > -1)
            {
                string[] toenArry = uinfo.Split(',');
                client.Data = ChekClient(toenArry[0], toenArry[1]);
            }
            else
            {
                client.Data = ChekClient(uinfo, "");
            }


            if (client.Data == null || uinfo.IsEmpty())
            {
                client.Data = null;
                // Lookup failures are reported as an invalid token; only AppId "31" gets the
                // expired-token code instead.
                client.Code = EnumCode.GLOBALTOKENINVALID;
                if (client.AppId == "31")
                {
                    client.Code = EnumCode.GLOBALTOKENEXPIRE;
                }
                client.Msg = "Token失效过期!";
                return client;
            }
            return client;
        }

        /// <summary>
        /// Only the time and signature checks run here, and they throw instead of returning a code;
        /// the token is not looked up and Data is left unchanged.
        /// </summary>
        public RequestHead VerificationSign()
        {
            if (IsCheckTime)
            {
                string strCheckTime = Config.GetValue("CheckTime"); //默认十秒
                int checkTime = 0;
                if (!int.TryParse(strCheckTime, out checkTime))
                {
                    checkTime = 10;
                }

                if (Math.Abs(TjCommon.Gettime("0", 6) - client.Time.ToInt()) > checkTime)
                {
                    throw ExceptionApi.ThrowException(EnumCode.INVALIDTIMEDIFFERENCE, "验证超时！");
                }
            }

            string sign = "Token=" + client.Token + "AppId=" + client.AppId + "Time=" + client.Time + "AppSecret=" + AppSecret;
            sign = sign.ToUpper();
            sign = Md5Helper.Encrypt(sign, 32);
            //签名验证
            if (InteIsSign)
            {
                if (sign.ToUpper() != client.Sign.ToUpper())
                {
                    throw ExceptionApi.ThrowException(EnumCode.GLOBALINVALIDSIGN, "签名不正确！");
                }
            }


            return client;
        }


        public string GetCacheName(string Token, string customStr = "")
        {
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

        /// <summary>
        /// Reads the client entity stored under the cache name built from the token and the
        /// optional suffix.
        /// </summary>
        public ClientEntity ChekClient(string Token,string customStr="")
        {
            return redisCache.GetCache<ClientEntity>(GetCacheName(Token,customStr));
        }

        public string ChekEncode(string Token)
        {
            return redisCache.GetCache<string>(GetCacheKeyName(Token));
        }

        public string GetCacheName(string Token)
        {
            return WCFInterface.CacheTokenName(Token);
        }


    }
}
