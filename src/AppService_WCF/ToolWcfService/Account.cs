/*
 * Provides a WCF account service for store customers. It covers logins that issue tokens, account
 * and password maintenance, registration checked against an SMS code, business-licence and ID-card
 * recognition, and mini-program helpers. Most operations start by running VerificationHelp to fill
 * the instance field client from the request, then branch on client.Code, and wrap their work in a
 * try/catch that turns exceptions into a response code. Login methods build a session object and
 * write it, plus a token-key entry, to the shared Redis stack cache with an expiry derived from
 * InteSignExpireTime. They also remove the account's "Invalid_" marker, which AddStorkCustomer
 * writes when a password changes or an account is disabled. Stored passwords are a lowercase
 * 32-character MD5 of the lowercased DES encryption of the input under the account's PassKey, and
 * checks recompute that chain and compare case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.ServiceModel;
using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using System.Data;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Weixin.CommonService;
using zbs_Client_References.IZhaoJinCommonServiceReference;
using Learun.Cache.Factory;
using System.Collections.Concurrent;
using System.Diagnostics;
using Learun.Util.Operat;
using TALBEREN.Application.ToolService;
using Newtonsoft.Json.Linq;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using ZBS.Aliyun.Aliyun;
using ZBS.Aliyun.Entity;

namespace TALBEREN.Application.ToolWcfService
{
    // 注意: 使用“重构”菜单上的“重命名”命令，可以同时更改代码、svc 和配置文件中的类名“Account”。
    // 注意: 为了启动 WCF 测试客户端以测试此服务，请在解决方案资源管理器中选择 Account.svc 或 Account.svc.cs，然后开始调试。
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class Account : IAccount
    {
        /// <summary>
        /// Static, so every service instance shares one cache. The keys used here are the login
        /// session, the token key, "Invalid_" plus EnCode, "ws_" verification codes and the
        /// mini-program status key.
        /// </summary>
        public static Learun.Cache.Base.IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary>
        /// Compared against the exact string "true". Any other value, including a different casing,
        /// turns off request logging.
        /// </summary>
        public static string IsLog = Config.GetValue("InteIsLog");//请求日志开关
        /// <summary>
        /// Read once in minutes. For example, 120 gives cache entries that live 120 minutes and an
        /// ExpireTime of 120 * 60 - 30 = 7170 seconds reported to the client.
        /// </summary>
        public static int InteSignExpireTime = Config.GetValue("InteSignExpireTime").ToInt();//token过期时间，单位：分钟，服务器默认120分钟
        /// <summary>
        /// These business-layer objects are static and are created on first construction of the
        /// service. Every instance after that reuses them.
        /// </summary>
        public static CustomerMainIBLL mainBLL = null;
        public static MachineMainIBLL machineMainBLL = null;
        public static CustomerMachineLinkIBLL machineLinkBLL = null;
        /// <summary>
        /// Remote service client, held statically and replaced in the constructor once its channel
        /// reaches the Faulted state.
        /// </summary>
        public static zbs_Client_References.IZhaoJinCommonServiceReference.ICommon dataService = null;
        
        /// <summary>
        /// Per-instance request context, overwritten at the start of each operation by
        /// Verification. Later steps read its Code, AppId, Time and Data, the cached session of the
        /// caller.
        /// </summary>
        RequestHead<ClientEntity> client; //客户端请求header


        /// <summary>
        /// Fills any static dependency still null, so only the first construction (or a faulted
        /// channel) creates new objects.
        /// </summary>
        public Account()
        {
            if (mainBLL == null)
                mainBLL = new CustomerMainBLL();
            if (machineMainBLL == null)
                machineMainBLL = new MachineMainBLL();
            if (machineLinkBLL == null)
                machineLinkBLL = new CustomerMachineLinkBLL();
            // A WCF channel in the Faulted state cannot be used again, so a fresh CommonClient is
            // built in that case as well as when none exists.
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
                dataService = new zbs_Client_References.IZhaoJinCommonServiceReference.CommonClient();
        }
        public void DoWork()
        {
        }

        /// <summary>
        /// 【系统】商家用户登陆
        /// </summary>
        /// <param name="data">登陆参数</param>
        /// <returns>成功返回token,失败返回失败原因</returns>
        public ResEntity<ResCustomerLogin> CustomerLogin(ReqCustomerLogin data)
        {
            // Request logging goes through ToSafeJson, so the password fields are masked before
            // the payload is written.
            if (IsLog == "true")
            {
                TALBEREN.Application.ToolWcfService.Common.LogCommon.GetRequestJson(1, OperationType.Query, new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data));
            }
            ResEntity<ResCustomerLogin> res = new ResEntity<ResCustomerLogin>().Create();
            // Only Forhid and NoClient stop a login here. Other verification codes, such as a
            // missing or expired token, pass, since the caller has no session yet.
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code == Code.Forhid || client.Code == Code.NoClient)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }

            Stopwatch totalTimer = CommonHelper.TimerStart();
            Utils.WriteLog(" \t\t" + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            try
            {
                // Looks the account up by LoginName and takes the first match. An unknown name
                // ends the call with DataError before any password work.
                CustomerMainEntity bEntity = mainBLL.GetList(new { LoginName = data.LoginName }.ToJson()).FirstOrDefault();
                if (bEntity == null)
                {
                    res.Code = Code.DataError;
                    res.Msg = "账号不存在！";
                    res.Data = null;
                    return res;
                }
                // Rebuilds the stored form of the password: DES-encrypt the input with the
                // account's PassKey, lowercase it, MD5 to 32 chars, lowercase again. The same
                // chain is used when AddStorkCustomer saves passwords.
                string password = Md5Helper.Encrypt(DESEncrypt.Encrypt(data?.LoginPassword, bEntity?.PassKey).ToLower(), 32).ToLower();
                // Both sides are uppercased, so a hash stored in either case still matches.
                if (bEntity.LoginPassword.ToUpper() != password.ToUpper())
                {
                    res.Data = null;
                    res.Code = Code.DataError;
                    res.Msg = "账号密码不正确！";
                    return res;
                }
                // The enabled check comes after the password check. A wrong password is therefore
                // reported before a disabled account is.
                if (bEntity.EnabledMark != 1)
                {
                    res.Data = null;
                    res.Code = Code.Invalid;
                    res.Msg = "账号已禁用！";
                    return res;
                }
                // GetResCustomer supplies the response view of the customer, and the token fields
                // are then filled on that object.
                ResCustomerLogin tokenRes = mainBLL.GetResCustomer(new { StoreCustomerId = bEntity.StoreCustomerId }.ToJson()).FirstOrDefault();
                string token = WCFInterface.CreateToken();
                // The session cache name here uses an empty suffix, whereas Login and the ZjPlus
                // logins pass their method name.
                string cacheName = WCFInterface.CacheTokenName(token, "");
                tokenRes.Token = token;
                // Reported lifetime is 30 seconds shorter than the cache lifetime. With 120
                // minutes, the client is told 7170 seconds while the cache keeps the entry for
                // 7200.
                tokenRes.ExpireTime = InteSignExpireTime * 60 - 30;//过期时间 单位：秒;
                tokenRes.ShowGoldWeightMark = 1;
                //获取当前设备绑定码
                string machineEnCode1 = "";
                MachineMainEntity MachineModel2 = new MachineMainEntity();
                // Device binding must hold before any token is cached. The request needs ReqDevice
                // with a MachineCode, a machine with that code and CheckMark 1 must exist, it must
                // have at least one CategoryId 1 link, and this account's StoreCustomerId must be
                // among those links. Each failure returns DataInfoError.
                if (data.ReqDevice != null)
                {
                    machineEnCode1 = data?.ReqDevice?.MachineCode;
                    if (!machineEnCode1.IsEmpty())
                    {
                        MachineModel2 = machineMainBLL.GetList(new { MachineEnCode = machineEnCode1, CheckMark = 1 }.ToJson())?.FirstOrDefault();
                        if (MachineModel2 != null)
                        {
                            // Collects every StoreCustomerId linked to the machine under
                            // CategoryId 1. An empty list means the machine is not bound to
                            // anyone.
                            List<string> CusnList = machineLinkBLL.GetList(new { CategoryId = 1, MachineId = MachineModel2.MachineId }.ToJson()).Select(t => t.StoreCustomerId).ToList();
                            if (CusnList.IsNotEmptyList())
                            {
                                if (!CusnList.Contains(bEntity.StoreCustomerId))
                                {
                                    res.Data = null;
                                    res.Code = Code.DataInfoError;
                                    res.Msg = "设备关联信息不一致！";
                                    return res;
                                }
                            }
                            else
                            {
                                res.Data = null;
                                res.Code = Code.DataInfoError;
                                res.Msg = "设备未进行关联！";
                                return res;
                            }
                        }
                        else
                        {
                            res.Data = null;
                            res.Code = Code.DataInfoError;
                            res.Msg = "设备信息请求异常！";
                            return res;
                        }
                    }
                    else
                    {
                        res.Data = null;
                        res.Code = Code.DataInfoError;
                        res.Msg = "设备信息请求异常！";
                        return res;
                    }
                }
                else
                {
                    res.Data = null;
                    res.Code = Code.DataInfoError;
                    res.Msg = "设备信息请求异常！";
                    return res;
                }

                //app版本管理，首页提供签名相关参数
                if (Config.GetValue("ShowSign") == "true")
                {
                    // TempSign is the uppercase 32-char MD5 of the uppercased string
                    // "Token=…AppId=…Time=…AppSecret=…". AppId falls back to "32" and Time here is
                    // always the literal "123456789".
                    tokenRes.TempSign = Md5Helper.Encrypt(("Token=" + token + "AppId=" + ((client.AppId.IsEmpty()) ? "32" : client.AppId) + "Time=" + ("123456789") + "AppSecret=" + Config.GetValue("AppSecret")).ToUpper(), 32)?.ToUpper();
                }
                ResMachineMain ResMachine = new ResMachineMain();
                // Copies the validated machine into the response shape, so the session carries the
                // bound machine for later calls that read client.Data.Machine.
                CommonMethod.Mapper<ResMachineMain, MachineMainEntity>(MachineModel2, ref ResMachine);
                tokenRes.Machine = ResMachine;
                tokenRes.StoreAddress = Config.GetValue("StoreAddressLink");
                // FailTime is the absolute moment matching ExpireTime, for example now plus 7170
                // seconds.
                tokenRes.FailTime = DateTime.Now.AddSeconds(tokenRes.ExpireTime);
                tokenRes.PlusMark = "2";

                res.Data = tokenRes;
                // Two entries are written with the same expiry. One is the full session under
                // cacheName, and one is the token string under CacheKeyName(token).
                redisCache.WriteCache<ResCustomerLogin>(tokenRes, cacheName, DateTime.Now.AddMinutes(InteSignExpireTime));
                redisCache.WriteCache(token, WCFInterface.CacheKeyName(token), DateTime.Now.AddMinutes(InteSignExpireTime));
                //清空失效时间，来自登出操作的设置，保证当前有效
                redisCache.RemoveCache("Invalid_" + bEntity?.EnCode);
                res.Msg = "登陆成功";
                res.Costtime = CommonHelper.TimerEnd(totalTimer);
                Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Error(ex);
                // Keeps only the part of the exception message before the first Chinese full stop.
                // For example, "连接失败。详细信息" becomes "服务端异常！连接失败", and a message without "。" is kept
                // whole.
                int msgEnd = ex.Message.IndexOf("。");
                res.Msg = "服务端异常！" + (msgEnd >= 0 ? ex.Message.Substring(0, msgEnd) : ex.Message);
            }
            return res;
        }
        /// <summary>
        /// 【系统】商家用户登陆
        /// </summary>
        /// <param name="data">登陆参数</param>
        /// <returns>成功返回token,失败返回失败原因</returns>
        public ResEntity<ResCustomerLogin> Login(ReqStoreAccountInfo data)
        {
            if (IsLog == "true")
            {
                TALBEREN.Application.ToolWcfService.Common.LogCommon.GetRequestJson(1, OperationType.Query, new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data));
            }
            ResEntity<ResCustomerLogin> res = new ResEntity<ResCustomerLogin>().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            // Unlike CustomerLogin, only Forhid is rejected here, so callers without a registered
            // client still reach the account lookup.
            if (client.Code == Code.Forhid)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }
            Stopwatch totalTimer = CommonHelper.TimerStart();
            try
            {
                CustomerMainEntity bEntity = null;
                //客户ID登陆
                if (!data.EnCode.IsEmpty())
                {
                    bEntity = mainBLL.GetList(new { EnCode = data.EnCode }.ToJson()).FirstOrDefault();
                    if (bEntity == null)
                    {
                        res.Code = Code.DataError;
                        res.Msg = "账号不存在！";
                        res.Data = null;
                        return res;
                    }
                    //验证是否重复登录 
                    if (client.Data != null && !client.Data.Token.IsEmpty() && client.Data.FailTime.AddMinutes(-InteSignExpireTime) > DateTime.Now)//缓存时间取服务器取值时间
                    {
                        ResCustomerLogin Resz = new ResCustomerLogin();
                        CommonMethod.Mapper<ResCustomerLogin, ClientEntity>(client.Data, ref Resz);
                        res.Data = Resz;
                        return res;
                    }
                }
                else
                { //手机号登陆
                    bEntity = mainBLL.GetList(new { LoginName = data.LoginName }.ToJson()).FirstOrDefault();
                    if (bEntity == null)
                    {
                        res.Code = Code.DataError;
                        res.Msg = "账号不存在！";
                        res.Data = null;
                        return res;
                    }

                    // Same hashing chain as CustomerLogin, applied to the request password without
                    // lowercasing it first.
                    string password = Md5Helper.Encrypt(DESEncrypt.Encrypt(data?.LoginPassword, bEntity?.PassKey).ToLower(), 32).ToLower();
                    if (bEntity.LoginPassword.ToUpper() != password.ToUpper())
                    {
                        res.Code = Code.DataError;
                        res.Msg = "账号密码不正确！";
                        // This failure path sets only Code and Msg, leaving Data as Create() built
                        // it.
                        return res;
                    }
                }
                string token = WCFInterface.CreateToken();
                // The session cache name carries the method name "Login", unlike the empty suffix
                // CustomerLogin uses.
                string cacheName = WCFInterface.CacheTokenName(token, new StackTrace().GetFrame(0).GetMethod().Name);
                ResCustomerLogin Res = mainBLL.GetResCustomer(new { StoreCustomerId = bEntity.StoreCustomerId }.ToJson()).FirstOrDefault();
                Res.Token = token;
                Res.ExpireTime = InteSignExpireTime * 60 - 30;//过期时间 单位：秒;
                // Holds the cache lifetime in minutes, kept separate so the mini-program branch
                // can lengthen both it and ExpireTime together.
                int expireTime = InteSignExpireTime;
                //小程序管理员端登录有效期
                if (data.Device == 32)
                {
                    // Device 32 reads its own lifetime from InteSignMiniExpireTime. For example,
                    // 1440 minutes gives ExpireTime 86370 seconds and cache entries lasting 1440
                    // minutes.
                    expireTime = Config.GetValue("InteSignMiniExpireTime").ToInt();
                    Res.ExpireTime = expireTime * 60 - 30;//过期时间 单位：秒;
                }
                //获取当前设备绑定码
                string machineEnCode1 = (client?.Data?.Machine?.MachineCode) ?? data.MachineCode;
                var ResMachine = machineMainBLL.GetList(new { MachineEnCode = machineEnCode1, CheckMark = 1 }.ToJson())?.FirstOrDefault();
                ResMachineMain ResMachine1 = new ResMachineMain();
                CommonMethod.Mapper<ResMachineMain, MachineMainEntity>(ResMachine, ref ResMachine1);
                Res.Machine = ResMachine1;
                Res.PlusMark = "2";
                Res.FailTime = DateTime.Now.AddSeconds(Res.ExpireTime);
                //app版本管理，首页提供签名相关参数
                if (Config.GetValue("ShowSign") == "true")
                {
                    // Same signature scheme as CustomerLogin, but AppId defaults to "31" and Time
                    // comes from the request header.
                    Res.TempSign = Md5Helper.Encrypt(("Token=" + token + "AppId=" + ((client.AppId.IsEmpty()) ? "31" : client.AppId) + "Time=" + client.Time + "AppSecret=" + Config.GetValue("AppSecret")).ToUpper(), 32)?.ToUpper();
                }
                res.Data = Res;
                redisCache.WriteCache<ResCustomerLogin>(Res, cacheName, DateTime.Now.AddMinutes(expireTime));
                // The token-key entry stores the token joined with ",Login", so the key records
                // which login method created it.
                redisCache.WriteCache(token + "," + new StackTrace().GetFrame(0).GetMethod().Name, WCFInterface.CacheKeyName(token), DateTime.Now.AddMinutes(expireTime));
                //清空失效时间，来自登出操作的设置，保证当前有效
                redisCache.RemoveCache("Invalid_" + bEntity?.EnCode);
                res.Msg = "访问成功，账号信息已缓存";
                res.Costtime = CommonHelper.TimerEnd(totalTimer);
                Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Error(ex);
                // Any failure returns a generic "数据异常！" with Data cleared. The exception detail
                // goes only to res.Error.
                res.Msg = "数据异常！";
                res.Data = null;
            }
            return res;
        }
        /// <summary>
        /// 【crm】商家账号登陆
        /// </summary>
        /// <param name="data">登陆参数</param>
        /// <returns>成功返回token,失败返回失败原因</returns>
        public ResEntity<ResVerificationInfo> ZjPlusLogin1(ReqAccountPLUSInfo data)
        {
            if (IsLog == "true")
            {
                TALBEREN.Application.ToolWcfService.Common.LogCommon.GetRequestJson(1, OperationType.Query, new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson());
            }

            ResEntity<ResVerificationInfo> res = new ResEntity<ResVerificationInfo>().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code == Code.Forhid || client.Code == Code.NoClient)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }
            Stopwatch totalTimer = CommonHelper.TimerStart();
            try
            {
                // Builds the signed request for the remote GetAccountPLUSInfo call: fixed Device
                // 34, VerId "1", empty OnlineMark, and a time string from TjCommon.Gettime. The
                // Sign is computed over exactly those fields.
                ReqWinAccountPLUSInfo reData = new ReqWinAccountPLUSInfo();
                reData.UserId = data.UserId;
                reData.EnCode = data?.EnCode;
                reData.Device = 34;
                reData.OnlineMark = "";
                reData.Time = TjCommon.Gettime("0", 6);
                reData.VerId = "1";
                reData.Sign = ValidateHelper.GetOutSign(reData.Time, reData.Device, reData.UserId, reData.VerId, reData.OnlineMark);

                Utils.WriteLog("begin " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " \tGetAccountPLUSInfo " + reData.ToJson() + "  ", false);
                var clientInfo = dataService.GetAccountPLUSInfo(reData);
                // The remote result uses 0 for success. Any other code is passed to the caller as
                // DataIsError with the remote message.
                if (clientInfo.Code != 0)
                {
                    res.Code = Code.DataIsError;
                    res.Msg = clientInfo.Msg;
                    res.Data = null;
                    return res;
                }
                Utils.WriteLog("end\t " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " \tGetAccountPLUSInfo " + reData.ToJson() + "  ", false);

                ResVerificationInfo Res = new ResVerificationInfo();
                Res.ExpireTime = InteSignExpireTime * 60 - 30;//过期时间 单位：秒;
                Res.EnCode = clientInfo.Data.Encode;
                Res.CustomerId = clientInfo.Data.CustomerId;
                Res.CustomerEnCode = clientInfo.Data.Encode;
                // EnCode doubles as UserName, and CustomerId as UserId, since the remote data
                // gives no separate login name.
                Res.UserName = clientInfo.Data.Encode;
                Res.UserId = clientInfo.Data.CustomerId;
                Res.OnlineMark = clientInfo.Data.OnlineMark;
                Res.LicenseCheckMark = clientInfo.Data.LicenseCheckMark;
                Res.PlusTestMark = clientInfo.Data.PlusTestMark;
                Res.PlusMark = clientInfo.Data.PlusMark;

                string token = WCFInterface.CreateToken();
                // The session cache name is built from EnCode rather than the token. A later login
                // for the same EnCode therefore overwrites the earlier session object.
                string cacheName = WCFInterface.CacheTokenName(Res.EnCode, new StackTrace().GetFrame(0).GetMethod().Name);
                //app版本管理，首页提供签名相关参数
                if (Config.GetValue("ShowSign") == "true")
                {
                    Res.TempSign = Md5Helper.Encrypt(("Token=" + token + "AppId=" + ((client.AppId.IsEmpty()) ? "32" : client.AppId) + "Time=" + ("123456789") + "AppSecret=" + Config.GetValue("AppSecret")).ToUpper(), 32)?.ToUpper();
                }
                Res.Token = token;
                Res.FailTime = DateTime.Now.AddSeconds(Res.ExpireTime);

                res.Data = Res;
                redisCache.WriteCache<ResVerificationInfo>(Res, cacheName, DateTime.Now.AddMinutes(InteSignExpireTime));
                // The token-key entry holds EnCode joined with the method name. This ties the new
                // token to the EnCode-keyed session written just above.
                redisCache.WriteCache(Res.EnCode + "," + new StackTrace().GetFrame(0).GetMethod().Name, WCFInterface.CacheKeyName(token), DateTime.Now.AddMinutes(InteSignExpireTime));
                res.Msg = "访问成功，账号信息已缓存";

                res.Costtime = CommonHelper.TimerEnd(totalTimer);
                Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                // Failures report TokenInvalid, and the exception message is only logged.
                res.Code = Code.TokenInvalid;
                Utils.WriteLog(" " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " " + ex.Message + " ", false);
                res.Msg = "数据异常！";
                res.Data = null;
            }
            return res;
        }
        /// <summary>
        /// 【crm】商家账号登陆
        /// </summary>
        /// <param name="data">登陆参数</param>
        /// <returns>成功返回token,失败返回失败原因</returns>
        public ResEntity<ResVerificationInfo> ZjPlusLogin(ReqAccountPLUSInfo data)
        {
            if (IsLog == "true")
            {
                TALBEREN.Application.ToolWcfService.Common.LogCommon.GetRequestJson(1, OperationType.Query, new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson());
            }

            ResEntity<ResVerificationInfo> res = new ResEntity<ResVerificationInfo>().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code == Code.Forhid || client.Code == Code.NoClient)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }

            Stopwatch totalTimer = CommonHelper.TimerStart();
            try
            {
                // At least one of EnCode or UserId must be given. Otherwise the else branch at the
                // end returns DataIsError.
                if (data.EnCode.IsNotEmpty() || data.UserId.IsNotEmpty())
                {
                    ResVerificationInfo Res = new ResVerificationInfo();
                    //2022-07-25  微信小程序登录增加UserId登录
                    bool AccountLogin = false;
                    // Requests with AppId "31" are resolved against the local client customer
                    // table. All other AppIds go through ZJCommonInfo.GetAccountPLUSInfo.
                    if (client.AppId == "31" | AccountLogin)
                    {
                        // WxAppID is optional. It is checked only when supplied, and an unknown
                        // app ends the call with the lookup's message.
                        if (data.WxAppID.IsNotEmpty())
                        {
                            var APPModel = new ZJCommonInfo(client).GetAPPMainModel(data.WxAppID, "", null);
                            if (APPModel.Code != Code.Success)
                            {
                                res.Msg = APPModel.Msg;
                                return res;
                            }
                        }
                        // Filters on AppMark 1 together with both EnCode and UserId as given, and
                        // takes the first matching customer.
                        var clientInfo = new ClientCustomerMainBLL().GetList(new { AppMark = 1, EnCode = data.EnCode, CustomerId = data.UserId }.ToJson()).FirstOrDefault();
                        if (clientInfo == null)
                        {
                            res.Code = Code.DataError;
                            res.Msg = "账号不存在！";
                            res.Data = null;
                            return res;
                        }

                        Res.ExpireTime = InteSignExpireTime * 60 - 30;//过期时间 单位：秒;
                        Res.EnCode = clientInfo.EnCode;
                        Res.CustomerId = clientInfo.CustomerId;
                        Res.CustomerEnCode = clientInfo.EnCode;
                        // Falls back to EnCode when the stored UserName is empty.
                        Res.UserName = clientInfo.UserName.IsEmpty() ? clientInfo.EnCode : clientInfo.UserName;
                        Res.UserId = clientInfo.CustomerId;
                        //2022-09-19 在运营平台录入企业账号默认设置为授权用户、购买企业版、试用账号——上线优化：客户直接开启授权，不用经过审核
                        Res.LicenseCheckMark = 2;
                        Res.PlusTestMark = 1;
                        Res.PlusMark = 2;
                        Res.Province = clientInfo.Province;
                        Res.City = clientInfo.City;
                        Res.County = clientInfo.County;
                        Res.Address = clientInfo.Address;
                        Res.Contact = clientInfo.Contact;
                        Res.Mobile = clientInfo.Mobile;

                    }
                    else
                    {//账号信息请求异常
                        // The remote lookup's own Code is passed to the caller unchanged on
                        // failure.
                        var clientInfo = new ZJCommonInfo(client).GetAccountPLUSInfo(data, null);
                        if (clientInfo.Code != Code.Success)
                        {
                            res.Code = clientInfo.Code;
                            res.Msg = clientInfo.Msg;
                            res.Data = null;
                            return res;
                        }
                        Res.ExpireTime = InteSignExpireTime * 60 - 30;//过期时间 单位：秒;
                        Res.EnCode = clientInfo.Data.Encode;
                        Res.CustomerId = clientInfo.Data.CustomerId;
                        Res.CustomerEnCode = clientInfo.Data.Encode;
                        Res.UserName = clientInfo.Data.Encode;
                        Res.UserId = clientInfo.Data.CustomerId;
                        Res.OnlineMark = clientInfo.Data.OnlineMark;
                        Res.LicenseCheckMark = clientInfo.Data.LicenseCheckMark;
                        Res.PlusTestMark = clientInfo.Data.PlusTestMark;
                        Res.PlusMark = clientInfo.Data.PlusMark;

                        //查询是否是管理员账户 2022-07-01
                        Res.IsCustomerAdmin = false;
                        if (Res.CustomerId.IsNotEmpty())
                        {
                            var AdminMainModel = new ClientCustomerAdminMainBLL().GetEntityByQuery(new { CustomerId = Res.CustomerId }.ToJson());
                            if (AdminMainModel != null && AdminMainModel.CustomerAdminMainId.IsNotEmpty())
                            {
                                if (AdminMainModel.EnabledMark == 1)
                                {
                                    Res.IsCustomerAdmin = true;
                                }
                            }
                        }

                    }
                    string token = WCFInterface.CreateToken();
                    var cacheName = WCFInterface.CacheTokenName(Res.EnCode, new StackTrace().GetFrame(0).GetMethod().Name);
                    //app版本管理，首页提供签名相关参数
                    if (Config.GetValue("ShowSign") == "true")
                    {
                        // Unlike the other logins, the request Time is used when present, and
                        // "123456789" only when it is empty.
                        Res.TempSign = Md5Helper.Encrypt(("Token=" + token + "AppId=" + ((client.AppId.IsEmpty()) ? "32" : client.AppId) + "Time=" + ((client.Time.IsEmpty()) ? "123456789" : client?.Time) + "AppSecret=" + Config.GetValue("AppSecret")).ToUpper(), 32)?.ToUpper();
                    }
                    Res.Token = token;
                    Res.FailTime = DateTime.Now.AddSeconds(Res.ExpireTime);

                    res.Data = Res;

                    // As in ZjPlusLogin1, the session is stored under an EnCode-based name, and
                    // the token key points to EnCode plus the method name.
                    redisCache.WriteCache<ResVerificationInfo>(Res, cacheName, DateTime.Now.AddMinutes(InteSignExpireTime));
                    redisCache.WriteCache(Res.EnCode + "," + new StackTrace().GetFrame(0).GetMethod().Name, WCFInterface.CacheKeyName(token), DateTime.Now.AddMinutes(InteSignExpireTime));
                    res.Msg = "访问成功，账号信息已缓存";
                }
                else
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "用户ID或者编码不能全为空。";
                    res.Data = null;
                    return res;
                }
            }
            catch (Exception ex)
            {
                res.Error(ex);
                res.Msg = "数据异常！";
            }
            // Elapsed time is recorded for the success and caught-exception paths. The early
            // returns above leave Costtime unset.
            res.Costtime = CommonHelper.TimerEnd(totalTimer);
            Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            return res;
        }
        /// <summary>
        /// 管理员密码验证
        /// </summary>
        /// <param name="data">门店客户端账号信息</param>
        /// <returns>成功返回门店客户端账号简要信息,失败返回失败原因</returns>
        public ResEntity CheckManaPswd(ReqCustomerLogin data)
        {
            ResEntity res = new ResEntity().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            // Requires a fully verified session, because the account is resolved from client.Data
            // rather than from the request.
            if (client.Code != Code.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                //value密码
                CustomerMainEntity bEntity = mainBLL.GetEntityByField(t => t.StoreCustomerId == client.Data.UserId);
                if (bEntity == null)
                {
                    res.Code = Code.DataError;
                    res.Msg = "账号不存在！";
                    return res;
                }
                // Unlike the login checks, the input is lowercased before DES encryption, so the
                // manager password is case-insensitive. The result is compared with ManaPassword.
                string password = Md5Helper.Encrypt(DESEncrypt.Encrypt(data.LoginPassword.ToLower(), bEntity.PassKey).ToLower(), 32).ToLower();
                if (bEntity.ManaPassword.ToUpper() != password.ToUpper())
                {
                    res.Code = Code.DataError;
                    res.Msg = "账号密码不正确！";
                    return res;
                }
                res.Code = Code.Success;
                res.Msg = "管理员密码验证成功";
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Error(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data) + "；ErrMsg=" + ex.Message);
            }
            return res;
        }
        /// <summary>
        /// 获取门店门店客户端账号信息
        /// </summary>
        /// <param name="data">门店客户端账号信息</param>
        /// <returns>成功返回门店客户端账号简要信息,失败返回失败原因</returns>
        public ResEntity<ResStoreAccountInfo> GetStorkAccountInfo(ReqStoreAccountInfo data)
        {
            ResEntity<ResStoreAccountInfo> res = new ResEntity<ResStoreAccountInfo>().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                return res;
            }
            Stopwatch totalTimer = CommonHelper.TimerStart();
            try
            {
                // Searches by the request EnCode. Anything other than exactly one result, zero or
                // several, is reported as DataIsError.
                List<ResStoreAccountInfo> accountList = mainBLL.GetStoreAccountList(new { EnCode = data?.EnCode }.ToJson(), null).ToList();
                if (accountList.Count() == 1)
                {
                    ResStoreAccountInfo AccountInfo = accountList[0];
                    // Machine and display details come from the caller's session rather than the
                    // database. Both MachineCode and MachineEnCode are set from Machine.EnCode.
                    AccountInfo.MachineCode = client?.Data?.Machine?.EnCode;
                    AccountInfo.MachineEnCode = client?.Data?.Machine?.EnCode;
                    AccountInfo.MachineId = client?.Data?.Machine?.MachineId;
                    AccountInfo.ShowGoldWeightMark = client?.Data?.ShowGoldWeightMark;
                    AccountInfo.CustomerEnCode = client?.Data?.CustomerEnCode;
                    res.Data = AccountInfo;
                    res.Code = Code.Success;
                }
                else
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "用户数据获取异常";
                }
                res.Costtime = CommonHelper.TimerEnd(totalTimer);
                Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Error(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data) + "；ErrMsg=" + ex.Message);
            }
            return res;
        }
        /// <summary>
        /// 获取门店门店客户端账号列表
        /// </summary>
        /// <param name="data">客户端账号筛选参数</param>
        /// <returns>成功返回门店客户端账号简要信息列表,失败返回失败原因</returns>
        public ResListEntity<List<ResStoreAccountInfo>> GetStoreAccountList(ReqPagingData data)
        {
            ResListEntity<List<ResStoreAccountInfo>> res = new ResListEntity<List<ResStoreAccountInfo>>().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                return res;
            }
            Stopwatch totalTimer = CommonHelper.TimerStart();
            try
            {
                // ComparePage turns the optional pagination into the paging object the query
                // expects.
                var Page = (data?.Pagination).ComparePage();
                string searchStr = data?.AccountSearch?.SearchString;
                // A non-empty search string is used as the StoreCustomerId filter. Otherwise the
                // list is limited to the session's CustomerId, and CheckMark filters on
                // EnabledMark.
                var accountList = mainBLL.GetStoreAccountList(new { StoreCustomerId = !searchStr.IsEmpty() ? data?.AccountSearch?.SearchString : client.Data.CustomerId, EnabledMark = data?.AccountSearch?.CheckMark }.ToJson(), Page).ToList();
                res.Data = accountList;
                // RecordCount is the number of rows returned for this page, not a total across
                // pages.
                res.RecordCount = accountList.Count();
                res.Code = Code.Success;
                res.Costtime = CommonHelper.TimerEnd(totalTimer);
                Utils.WriteLog("used " + res.Costtime + "\t " + new StackTrace().GetFrame(0).GetMethod().Name + " ", false);
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Error(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message);
            }
            return res;
        }
        /// <summary>
        /// 修改门店客户端账号
        /// </summary>
        /// <param name="data">客户端账号信息</param>
        /// <returns>是否成功</returns>
        public ResEntity AddStorkCustomer(ReqCustomerRegister data)
        {
            ResEntity res = new ResEntity().Create();
            if (IsLog == "true")
            {
                TALBEREN.Application.ToolWcfService.Common.LogCommon.GetRequestJson(1, OperationType.Query, new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data));
            }
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Resolves the caller's identity from the session. Its CustomerId becomes the
                // owner of any newly added account.
                var user = TjCommon.GetUser(client);
                //data 数据不为空
                if (data != null)
                {
                    //敏感字段数据验证 以Json字符串进行合并，统一进行，确保Json字段名称后续更新后不用调整
                    var check = new ZJCommonInfo(client).IsContains(new ReqContains() { Context = data.ToJsonIgnoreNull() });
                    // The request is rejected only when check.Data is false and check.Code is not
                    // Success at the same time.
                    if (!(bool)check.Data && check.Code != Code.Success)
                    {
                        res.Code = Code.DataIsError;
                        res.Msg = check.Msg;
                        return res;
                    }
                    //用户id为空表示添加
                    if (data.UserId.IsEmpty())
                    {
                        //判断是否已经注册
                        CustomerMainEntity bEntity = mainBLL.GetEntityByField(t => t.LoginName == data.LoginName);
                        if (bEntity != null)
                        {
                            res.Msg = "用户已注册，无法重复注册!";
                            res.Code = Code.DataIsError;
                            return res;
                        }
                        //信息密码长度过长无法添加
                        if (data.LoginPassword.Length > 16)
                        {
                            res.Msg = "密码长度过长!";
                            res.Code = Code.DataIsError;
                            return res;
                        }
                        //映射
                        CustomerMainEntity AEntity = new CustomerMainEntity();
                        CommonMethod.Mapper<CustomerMainEntity, ReqCustomerRegister>(data, ref AEntity);
                        // New accounts get a generated EnCode and a GUID StoreCustomerId.
                        // LoginName is reused as WechatId and Mobile.
                        AEntity.EnCode = Str.GenUniqueText();
                        AEntity.StoreCustomerId = Guid.NewGuid().ToString();
                        AEntity.CustomerId = user.CustomerId;
                        AEntity.WechatId = AEntity.LoginName;
                        AEntity.CreateDate = DateTime.Now;
                        AEntity.CreateUserId = AEntity.CustomerId;
                        AEntity.Mobile = AEntity.LoginName;
                        // Each account gets its own PassKey, taken as a 16-char lowercase MD5 of a
                        // new number. The PassKey must be set before the passwords are hashed with
                        // it.
                        AEntity.PassKey = Md5Helper.Encrypt(CommonHelper.CreateNo(), 16).ToLower();
                        // The mapper copied the plain passwords from the request, so both are
                        // replaced here by their hashed form under the new PassKey.
                        AEntity.LoginPassword = Md5Helper.Encrypt(DESEncrypt.Encrypt(AEntity.LoginPassword, AEntity.PassKey).ToLower(), 32).ToLower();
                        AEntity.ManaPassword = Md5Helper.Encrypt(DESEncrypt.Encrypt(AEntity.ManaPassword, AEntity.PassKey).ToLower(), 32).ToLower();
                        new CommonNaturalBLL<CustomerMainEntity>().SaveEntity(AEntity, "");
                        res.Msg = "账号新增成功!";
                    }
                    else
                    {
                        CustomerMainEntity bEntity = null;
                        bEntity = mainBLL.GetEntity(data.UserId);
                        if (bEntity != null)
                        {
                            //登陆密码不为空，且密码不为默认密码
                            if (data.LoginPassword != "#0000#" && !data.LoginPassword.IsEmpty())
                            {
                                //解密前台传过来的md5加密的密码，并将密码加密原则为md5后返回
                                if (data.LoginPassword.IndexOf("#0000#") == 0)
                                {
                                    data.LoginPassword = Md5Helper.Encrypt(DESEncrypt.Encrypt(data.LoginPassword.Replace("#0000#", bEntity.LoginPassword), bEntity.PassKey).ToLower(), 32).ToLower();
                                }
                                else
                                {
                                    data.LoginPassword = Md5Helper.Encrypt(DESEncrypt.Encrypt(data.LoginPassword, bEntity.PassKey).ToLower(), 32).ToLower();
                                }
                                //登陆密码改变标识Token失效
                                redisCache.WriteCache(DateTime.Now.ToString(), "Invalid_" + bEntity?.EnCode);
                            }
                            else
                            {
                                // Blanked so the mapper step below receives an empty value in
                                // place of the sentinel.
                                data.LoginPassword = "";
                            }
                            //管理密码不为空，且密码不为默认密码
                            if (data.ManaPassword != "#0000#" && !data.ManaPassword.IsEmpty())
                            {
                                // Manager password uses the same sentinel rule but has no prefix
                                // handling and writes no Invalid_ marker.
                                data.ManaPassword = Md5Helper.Encrypt(DESEncrypt.Encrypt(data.ManaPassword, bEntity.PassKey).ToLower(), 32).ToLower();
                            }
                            else
                            {
                                data.ManaPassword = "";
                            }
                            //非根据修改，可能有些值没传，如果修改无法修改账号状态，token就一直有效，安全风险
                            CommonMethod.Mapper<CustomerMainEntity, ReqCustomerRegister>(data, ref bEntity);
                            if (data != null && data.EnabledMark != null)
                            {
                                // Disabling an account (EnabledMark 0) also writes the Invalid_
                                // marker, using the value "0".
                                if (data.EnabledMark == 0)
                                {
                                    redisCache.WriteCache(data.EnabledMark.ToString(), "Invalid_" + bEntity?.EnCode);
                                }
                            }
                            // A null EnabledMark in the request keeps the stored value, and a null
                            // stored value becomes 1. For example, null in both places saves 1.
                            bEntity.EnabledMark = data.EnabledMark == null ? int.Parse((bEntity.EnabledMark ?? 1).ToString()) : data.EnabledMark;

                            // Saving with the existing StoreCustomerId as key updates that account
                            // rather than inserting a new one.
                            new CommonNaturalBLL<CustomerMainEntity>().SaveEntity(bEntity, bEntity.StoreCustomerId);
                            res.Msg = "修改成功!";
                        }
                        else
                        {
                            res.Msg = "用户数据传输错误!";
                            res.Code = Code.DataIsError;
                        }
                    }
                }
                else
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "用户数据不能为空！";
                }
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Error(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data) + "；ErrMsg=" + ex.Message);
            }
            return res;
        }
        /// <summary>
        /// 修改门店客户端管理员密码
        /// </summary>
        /// <param name="data">客户端账号信息</param>
        /// <returns>是否成功</returns>
        public ResEntity ChangeManaPswd(ReqCustomerLogin data)
        {
            ResEntity res = new ResEntity();
            if (IsLog == "true")
            {
                TALBEREN.Application.ToolWcfService.Common.LogCommon.GetRequestJson(1, OperationType.Query, new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data));
            }
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                CustomerMainEntity bEntity = mainBLL.GetEntityByField(t => t.StoreCustomerId == client.Data.UserId);
                if (bEntity == null)
                {
                    res.Code = Code.DataError;
                    res.Msg = "账号不存在！";
                    return res;
                }
                // Only a non-empty value other than "#0000#" changes anything. Other input returns
                // Success with "未进行修改".
                if (data != null && !data.LoginPassword.IsEmpty() && data.LoginPassword != "#0000#")
                {
                    //解密前台传过来的md5加密的密码，并将密码加密原则为md5后返回
                    string password = Md5Helper.Encrypt(DESEncrypt.Encrypt(data.LoginPassword.ToLower(), bEntity.PassKey).ToLower(), 32).ToLower();
                    // Rejects a new password whose hash equals the current one.
                    if (bEntity.ManaPassword.ToUpper() == password.ToUpper())
                    {
                        res.Code = Code.DataIsError;
                        res.Msg = "新密码不能与旧密码一样！";
                        return res;
                    }
                    bEntity.ManaPassword = password;
                    // CommonMethod.Modify receives the session data and the entity before the
                    // save.
                    CommonMethod.Modify(client.Data, ref bEntity);
                    new CommonNaturalBLL<CustomerMainEntity>().SaveEntity(bEntity, bEntity.StoreCustomerId);
                    res.Msg = "管理密码修改成功！";
                }
                else
                {
                    res.Msg = "未进行修改";
                }
                res.Code = Code.Success;
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Error(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data) + "；ErrMsg=" + ex.Message);
            }
            return res;
        }
        /// <summary>
        /// 修改客户门店数据设置状态
        /// </summary>
        /// <param name="data">客户端账号信息</param>
        /// <returns>是否成功</returns>
        public ResEntity ChangeCustomerParam(ReqStoreAccountInfo data)
        {
            ResEntity res = new ResEntity().Create();
            if (IsLog == "true")
            {
                TALBEREN.Application.ToolWcfService.Common.LogCommon.GetRequestJson(1, OperationType.Query, new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data));
            }
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                // A null body is refused before the sensitive-word check, which needs a
                // serialisable request.
                if (data == null)
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "请求数据为空，无法修改";
                    return res;
                }

                //敏感字段数据验证 以Json字符串进行合并，统一进行，确保Json字段名称后续更新后不用调整
                var check = new ZJCommonInfo(client).IsContains(new ReqContains() { Context = data.ToJsonIgnoreNull() });
                if (!(bool)check.Data && check.Code != Code.Success)
                {
                    res.Code = Code.DataIsError;
                    res.Msg = check.Msg;
                    return res;
                }
                // Edits always apply to the caller's own account, found through the session's
                // UserId.
                CustomerMainEntity bEntity = mainBLL.GetEntityByField(t => t.StoreCustomerId == client.Data.UserId);
                if (bEntity == null)
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "查无数据，无法修改";
                    return res;
                }
                //根据修改
                CommonMethod.Mapper<CustomerMainEntity, ReqStoreAccountInfo>(data, ref bEntity);
                CommonMethod.Modify(client.Data, ref bEntity);
                // Attributes are copied explicitly only for AppId "21" callers.
                if (client.AppId == "21")
                {
                    bEntity.Attributes = data.Attributes;
                }
                new CommonNaturalBLL<CustomerMainEntity>().SaveEntity(bEntity, bEntity.StoreCustomerId);
                res.Msg = "修改成功";
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Error(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data) + "；ErrMsg=" + ex.Message);
            }
            return res;
        }


        /// <summary>
        /// 注册账号资料
        /// </summary>
        /// <param name="data">账号资料信息</param>
        /// <returns>是否成功</returns>
        public ResEntity RegisterAccountReg(ReqAccountRegEntity data)
        {
            ResEntity res = new ResEntity();
            if (IsLog == "true")
            {
                TALBEREN.Application.ToolWcfService.Common.LogCommon.GetRequestJson(1, OperationType.Query, new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data));
            }
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            // Only Forhid is rejected, so registration works without a login session.
            if (client.Code == Code.Forhid)
            {
                res.Error(client);
                return res;
            }

            try
            {
                // The verification block is required. Without it no SMS code can be compared.
                var CheckData = data.ReqCheckMobileEntity;
                if (CheckData == null)
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "验证参数为空";
                    return res;
                }

                // Format is checked before the emptiness checks. An empty mobile therefore fails
                // here with "请输入正确手机号".
                if (!ValidateUtil.IsValidPhoneAndMobile(data.Mobile))
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "请输入正确手机号";
                    return res;
                }
                if (CheckData.VerifyType.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "短信模板不能为空";
                    return res;
                }
                if (CheckData.Code.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "验证码不能为空";
                    return res;
                }
                if (data.Mobile.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "手机号不能为空";
                    return res;
                }
                if (data.UserName.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "姓名不能为空";
                    return res;
                }
                if (data.ShopBrandName.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "品牌名称不能为空";
                    return res;
                }
                if (data.Province.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "省份不能为空";
                    return res;
                }
                // The expected code is read from the cache under "ws_" + Mobile + VerifyType. For
                // example, mobile "M" and type "T" give key "ws_MT". A missing entry means the
                // code expired.
                var msg = redisCache.GetCache<string>("ws_" + data.Mobile + CheckData.VerifyType);
                if (msg.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "验证码已过期";
                    return res;
                }
                // The submitted code must equal the cached one exactly, including case.
                if (CheckData.Code != msg)
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "验证码错误";
                    return res;
                }

                res.Msg = "验证通过";

                AccountRegEntity AEntity = new AccountRegEntity();
                CommonMethod.Mapper<AccountRegEntity, ReqAccountRegEntity>(data, ref AEntity);
                AEntity.AppId = Config.GetValue("AppId") ?? "YOUR_APP_ID";
                AEntity.UserLoginName = AEntity.Mobile;
                // Without an explicit password, the last six characters of the mobile are used.
                // This needs a mobile of at least six characters, which the format check above
                // enforces.
                AEntity.UserLoginPassword = data.UserLoginPassword ?? (data.Mobile.Substring(data.Mobile.Length - 6, 6));
                AEntity.CheckMark = 1;
                AEntity.Create();

                // An earlier registration for the mobile stops this one. CheckMark 1 means pending
                // review, 3 means rejected, and any other value is reported as already registered.
                var Model = new ClientAccountRegBLL().GetList(new { Mobile = data.Mobile }.ToJson()).FirstOrDefault();
                if (Model != null)
                {
                    if (Model != null && Model.CheckMark == 1)
                    {
                        res.Code = Code.Uncheck;
                        res.Msg = "账号待审核，请等待人工确认！";
                        return res;
                    }
                    if (Model != null && Model.CheckMark == 3)
                    {
                        res.Code = Code.Fail;
                        res.Msg = "账号审核不通过，如有异议请联系客服！";
                        return res;
                    }
                    res.Msg = "此账号已完成注册，请勿重复注册";
                    res.Code = Code.Used;
                    return res;
                }

                // New registrations are saved with CheckMark 1, which is the pending state the
                // duplicate check above reports.
                AEntity.AccountRegId = Guid.NewGuid().ToString();
                new CommonNaturalBLL<AccountRegEntity>().SaveEntity(AEntity, "");
                res.Msg = "账号注册成功，待审核通过！";
                res.Code = Code.Success;
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Error(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, ToSafeJson(data) + "；ErrMsg=" + ex.Message);
            }
            return res;
        }

        /// <summary>
        /// 认证
        /// </summary>
        /// <returns>是否成功</returns>
        public ResEntity<object> VerifyAccountInfo()
        {
            // Processes pending company verifications with no request or session check. It fills
            // missing fields from image recognition and records its findings in the remark and tag
            // fields.
            TALBEREN.Application.ToolService.WisdomStoreWcfService.DataCenter GetData = new TALBEREN.Application.ToolService.WisdomStoreWcfService.DataCenter();

            List<CustomerRealUserModel> NewDataList = new List<CustomerRealUserModel>();

            //将所有来自智能门店的用户数据从老到新排序后，更新至CRM系统 [获取Web现有待处理企业认证数据并排序]
            foreach (var item in GetData.GetRalUserList("{StoreMark:1,CompanyCardFlag:'1'}").OrderBy(t => t.CreateDate).ToList())
            {
                bool UpdateMark = false;
                bool NameNoqueal = false;
                CustomerRealUserModel NewData = new CustomerRealUserModel();
                NewData = item;

                // The business licence image is recognised only when ExpandA or the business scope
                // is still empty.
                if (NewData.ExpandA.IsEmpty() || NewData.CompnayBusinessScope.IsEmpty())
                {
                    var CompanyLicense = new AliCompanyLicense();
                    CompanyLicense = AliyunVerify.RecognizeBusinessLicense(NewData.CompanyLicensePictures);

                    // No recognised legal person, or no result at all, marks the record as a name
                    // mismatch.
                    if (CompanyLicense == null || CompanyLicense.LegalPerson.IsEmpty())
                    {
                        NameNoqueal = true;
                    }

                    // Each recognised licence field is copied only into an empty field, and each
                    // copy sets UpdateMark. Values already on the record are never overwritten by
                    // these checks.
                    if (!string.IsNullOrEmpty(CompanyLicense?.CompanyNo) && NewData.CompanyNo.IsEmpty())
                    {
                        NewData.CompanyNo = CompanyLicense?.CompanyNo;
                        UpdateMark = true;
                    }

                    if (!string.IsNullOrEmpty(CompanyLicense?.CompanyName) && NewData.CompanyName.IsEmpty())
                    {
                        NewData.CompanyName = CompanyLicense?.CompanyName;
                        UpdateMark = true;
                    }

                    if (!string.IsNullOrEmpty(CompanyLicense?.LegalPerson) && NewData.ExpandA.IsEmpty())
                    {
                        NewData.ExpandA = CompanyLicense?.LegalPerson;
                        NewData.CompnayLegalPerson = CompanyLicense?.LegalPerson;
                        UpdateMark = true;
                    }

                    if (!string.IsNullOrEmpty(CompanyLicense?.CompnayAddress) && NewData.CompnayAddress.IsEmpty())
                    {
                        // Addresses longer than 149 characters are cut to their first 149. For
                        // example, a 160-character address keeps characters 0 to 148.
                        NewData.CompnayAddress = CompanyLicense.CompnayAddress.Length > 149 ? CompanyLicense.CompnayAddress.Substring(0, 149) : CompanyLicense.CompnayAddress;
                        UpdateMark = true;
                    }

                    if (!string.IsNullOrEmpty(CompanyLicense?.CompnayCategory) && NewData.CompnayCategory.IsEmpty())
                    {
                        NewData.CompnayCategory = CompanyLicense?.CompnayCategory;
                        UpdateMark = true;
                    }

                    NewData.CompnayCategory = CompanyLicense.CompnayCategory;
                    NewData.CompnayBusinessScope = CompanyLicense.CompnayBusinessScope;
                    NewData.CompnayCreateDate = CompanyLicense.CompnayCreateDate.ToDate();
                }

                // The front ID-card image is read only when the real name is empty or differs from
                // the legal person in ExpandA.
                if (!string.IsNullOrEmpty(NewData.UserCodeAPictures))
                {
                    if (NewData.UserRealName.IsEmpty() || NewData.ExpandA != NewData.UserRealName)
                    {
                        NewData.LicenseCheckErrorRemark += "身份证识别，";
                        var ReadData = AliyunVerify.IdentityCard(NewData.UserCodeAPictures, "face");

                        if (!string.IsNullOrEmpty(ReadData?.Name) && NewData.UserRealName.IsEmpty())
                        {
                            NewData.UserRealName = ReadData?.Name;
                            UpdateMark = true;
                        }

                        if (!string.IsNullOrEmpty(ReadData?.Code) && NewData.UserCode.IsEmpty())
                        {
                            NewData.UserCode = ReadData?.Code;
                            UpdateMark = true;
                        }
                    }
                }
                // After recognition, any difference between legal person and real name flags the
                // record as a name mismatch.
                if (NewData.ExpandA != NewData.UserRealName)
                {
                    NameNoqueal = true;
                }

                // The back of the ID card is read only when the expiry date is still empty.
                if (!string.IsNullOrEmpty(NewData.UserCodeBPictures) && NewData.UserCodeExpiration.IsEmpty())
                {

                    var ReadData1 = AliyunVerify.IdentityCard(NewData.UserCodeBPictures, "back");

                    if (ReadData1 != null)
                    {
                        if (!ReadData1.Code.IsEmpty() || !ReadData1.UserCodeExpiration.IsEmpty())
                        {
                            //2022-01-22 批量对比测试增加  转换身份证
                            if (ReadData1.UserCodeExpiration == "长期")
                            {
                                ReadData1.UserCodeExpiration = "2999-12-31";
                            }

                            // Eight-character dates are split into year, month and day. For
                            // example, "20301231" becomes "2030-12-31" before ToDate.
                            if (ReadData1.UserCodeExpiration.Length == 8)
                            {
                                NewData.UserCodeExpiration = (ReadData1.UserCodeExpiration.Substring(0, 4) + "-" + ReadData1.UserCodeExpiration.Substring(4, 2) + "-" + ReadData1.UserCodeExpiration.Substring(6, 2)).ToDate();
                            }
                            else
                            {
                                NewData.UserCodeExpiration = ReadData1.UserCodeExpiration.ToDate();
                            }
                            UpdateMark = true;
                        }
                    }
                }


                // Appends a fixed tag to the existing tags, so records processed more than once
                // carry the tag repeatedly.
                NewData.ExpandTags = NewData.ExpandTags?.ToString() + "[自动识别0408]";
                if (UpdateMark)
                {
                    NewData.LicenseCheckErrorRemark += "数据有更新";
                }

                if (NameNoqueal)
                {
                    NewData.LicenseCheckErrorRemark += "实名不匹配";
                }

                NewDataList.Add(NewData);

            }


            // The full processed list is logged as JSON under the method name.
            Utils.Info("VerifyAccountInfo", NewDataList.ToJson());
            foreach (DataRow dr in NewDataList.ToJson().ToTable().Rows)
            {
                dr["UserCode"] = "_" + dr["UserCode"]?.ToString();
                dr["CompanyNo"] = "_" + dr["CompanyNo"]?.ToString();
            }


            ResEntity<object> A = new ResEntity<object>();
            return A;
        }

        /// <summary>
        /// 查询收银机应用小程序上架状态
        /// </summary>
        /// <returns></returns>
        public ResEntity<object> GetWxAppMainStatus(ReqAccountPLUSInfo data)
        {
            ResEntity<object> res = new ResEntity<object>();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            // Only Forhid and NoClient stop the call. A missing session still reaches the status
            // lookup.
            if (client.Code == Code.Forhid || client.Code == Code.NoClient)
            {
                res.Error(client);
                return res;
            }
            try
            {
                if (data.UserId.IsNotEmpty())
                {
                    // Status is cached per UserId under this key for
                    // ZJCommonInfo.StaticDataExpireTime minutes.
                    string cacheName = "ToolWcfService_ZJCommonInfo_GetWxAppMainStatus_" + data.UserId;
                    string res_WxAppSatus = redisCache.GetCache<string>(cacheName);
                    // A cached value is returned at once, converted to an int, without consulting
                    // ZJCommonInfo.
                    if (res_WxAppSatus.IsNotEmpty())
                    {
                        res.Data = res_WxAppSatus.ToInt();
                        return res;
                    }
                    // Any non-Success lookup for the customer's mini-program app is reported as
                    // status 0 with the maintenance message.
                    var extendInfo = new ZJCommonInfo(client).GetCustomerAPPMainModel(new StoreBaseEntity { CustomerId = data.UserId });
                    if (extendInfo.Code != Code.Success)
                    {
                        res.Msg = "系统维护中\n暂停小程序服务，请前往门店体验";
                        res.Data = 0;
                        res.Code = Code.DataIsError;
                    }
                    else
                    {
                        res.Data = 1;
                        res.Code = Code.Success;
                    }
                    redisCache.WriteCache((res.Data = 1), cacheName, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                }
                else
                {
                    //前面传进来都有非空判定[取不到该客户ID时]
                    res.Code = Code.DataIsError;
                    res.Msg = "请求参数不能为空！";
                    res.Data = 0;
                    return res;
                }
            }
            catch (Exception)
            {
                res.Code = Code.DataIsError;
                res.Data = 0;
                res.Msg = "系统维护中\n暂停小程序服务，请前往门店体验";
            }
            return res;
        }
        /// <summary>
        /// 转让账号获取账户数据
        /// </summary>
        /// <returns></returns>
        public ResEntity TransfAccountAddPriceGold(ReqAccountTransfModel data)
        {
            ResEntity res = new ResEntity();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // All transfer work is done in ZJCommonInfo. Success is reported when the call
                // returns without throwing.
                new ZJCommonInfo(client).TransfAccountAddPriceGold(data);
                res.Code = Code.Success;
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Error(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message);
            }
            return res;
        }


        public ResValueEntity<string> WxMiniProSceneCode(ReqGetWinMiniProCodeUrlModel data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }
            try
            {
                if (data != null)
                {
                    // Defaults the mini-program page to "pages/start/index" when no Url is given.
                    data.Url = data.Url ?? "pages/start/index";
                    // The scene string is built from the session and request. An empty result is
                    // rejected below before any code is requested.
                    data.Scene = TjCommon.GetScene(client.Data, data);
                }
                var user = TjCommon.GetUser(client);
                if (data.Scene.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "场景数据传值出错！";
                    res.Data = null;
                    return res;
                }
                //在收银机绑定过程中，需要注销掉会员端小程序中的登录凭证，导致获取不到小程序跳转码，所以要改用收银机的小程序绑定
                CustomerAPPExpandEntity EntityModel = new ClientCustomerAPPExpandBLL().GetEntityByField(t => t.CustomerId == user.CustomerId && t.CategoryId == 1);
                if (EntityModel == null)
                {
                    res.Code = Code.DataError;
                    res.Msg = "扩展应用不存在！";
                    return res;
                }
                // Requests the mini-program code using the CategoryId 1 expansion app's AppId and
                // AppSecret, with the scene, page and customer EnCode.
                res.Data = WxAppletCommon.WxMiniProSceneCode(data.Scene, EntityModel.AppId, EntityModel.AppSecret, data.Url, user.CustomerEnCode);
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Msg = CommonMethod.GetException(ex);
                Utils.WriteLog(data.ToJson(), new StackTrace().GetFrame(0).GetMethod().Name, res.Msg);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message);
            }
            return res;
        }

        /// <summary>
        /// OAuth2.0网页授权获取微信Code
        /// </summary>
        /// <param name="data">微信小程序用户登录返回code</param>
        /// <returns></returns>
        public ResEntity<ResJsCode2Json> JsCode2Json(ReqGetJsCode2Json data)
        {
            ResEntity<ResJsCode2Json> res = new ResEntity<ResJsCode2Json>().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            // Only Forhid blocks the call, so mini-program users without a session can exchange
            // their code.
            if (client.Code == Code.Forhid)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }
            try
            {
                // Both the login code and WxAppID are required. A rejected request is logged at
                // info level.
                if (data.Code.IsEmpty() || data.WxAppID.IsEmpty())
                {
                    res.Code = Code.DataIsError;
                    res.Msg = "请求参数不能为空！";
                    res.Data = null;
                    Utils.Info(new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；");
                    return res;
                }
                var user = TjCommon.GetUser(client);
                // Resolves the mini-program by WxAppID. Its AppSecret is placed on the request, so
                // the exchange uses server-side credentials.
                var AppMainModel = new ZJCommonInfo(client).GetAPPMainModel(data.WxAppID, "");
                if (AppMainModel.Code != Code.Success)
                {
                    res.Msg = AppMainModel.Msg;
                    return res;
                }
                data.WxAppSecret = AppMainModel.Data?.AppSecret;
                // A null result from the code exchange is reported as "获取失败".
                var ResData = WxAppletCommon.GetJsCode2Json(data);

                if (ResData == null)
                {
                    res.Data = null;
                    res.Msg = "获取失败";
                    res.Code = Code.DataIsError;
                    return res;
                }

                res.Data = ResData;
                res.Code = Code.Success;
                res.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Msg = CommonMethod.GetException(ex);
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson() + "；ErrMsg=" + ex.Message);
            }
            return res;
        }

        /// <summary>
        /// 查询客户账号展示克重
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<int> ShowGoldWeightMark()
        {
            ResValueEntity<int> res = new ResValueEntity<int>().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                // Passing null, null asks ZJCommonInfo for the account info of the current caller.
                var Model = new ZJCommonInfo(client).GetAccountPLUSInfo(null, null);
                if (Model.Code != Code.Success)
                {
                    res.Data = null;
                    res.Code = Model.Code;
                    res.Msg = Model.Msg;
                    return res;
                }
                // The display mark comes from the PFPlusShowGoldWeightMark field of the account
                // info.
                res.Data = Model.Data.PFPlusShowGoldWeightMark;
                res.Code = Code.Success;
                res.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                res.Code = Code.TokenInvalid;
                res.Msg = CommonMethod.GetException(ex);
            }
            return res;
        }

        /// <summary>
        /// 保存/编辑消费者信息
        /// </summary>
        /// <returns></returns>
        public ResEntity SaveConsumerMain(ReqConsumerMainModel data)
        {
            ResEntity res = new ResEntity().Create();
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                var EntityModel = new ClientConsumerMainBLL();
                // Consumers are matched by OpenId. A missing one starts a new entity, and an
                // existing one is updated.
                ClientConsumerMainEntity Model = EntityModel.GetEntityByQuery(new { OpenId = data.OpenId }.ToJson());
                if (Model == null)
                {
                    Model = new ClientConsumerMainEntity();
                }
                else
                {
                    // For existing consumers, an empty nickname or the placeholder "微信用户" keeps
                    // the stored nickname, and an empty avatar keeps the stored one. This runs
                    // before mapping, so real values are not blanked.
                    if (data.NickName.IsEmpty() || data.NickName == "微信用户")
                    {
                        data.NickName = Model.NickName;
                    }
                    if (data.HeadImgUrl.IsEmpty())
                    {
                        data.HeadImgUrl = Model.HeadImgUrl;
                    }
                }
                //2022-02-25 昵称和头像不为空，允许为空，后续如果解析不出来，那么会导致数据库保存为空[2023-01-03 注：经产品确认：前提提交信息时传递的数据，如果这个时间昵称与头像不为空，请勿将其默认清空[逻辑] ]
                if (data.IsCheckSensitives)
                {
                    //敏感字段数据验证 以Json字符串进行合并，统一进行，确保Json字段名称后续更新后不用调整
                    var check = new ZJCommonInfo(client).IsContains(new ReqContains() { Context = data.ToJsonIgnoreNull() });
                    if (!(bool)check.Data && check.Code != Code.Success)
                    {
                        res.Code = Code.DataIsError;
                        res.Msg = check.Msg;
                        return res;
                    }
                }
                //2023-02-20 该客户小程序是否审核
                var EntityModel1 = new APPMainBLL().GetEntityByQuery(new { CustomerId = user.CustomerId, CategoryId = 1 }.ToJson());
                if (EntityModel1 != null)
                {
                    Model.CustomerAPPExpandId = EntityModel1.APPMainId;
                }
                CommonMethod.Mapper<ClientConsumerMainEntity, ReqConsumerMainModel>(data, ref Model);
                // Saves using the entity's ConsumerMainId as key, which is the existing id for a
                // matched consumer.
                EntityModel.SaveEntity(Model?.ConsumerMainId, Model);
                res.Msg = "保存成功";
                res.Code = Code.Success;
            }
            catch (Exception ex)
            {
                res.Error(ex, new StackTrace().GetFrame(0).GetMethod().Name);
                res.Code = Code.DataIsError;
            }
            return res;
        }


        /// <summary>
        /// 获取客户门店信息
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResConsumerShippingAddress> GetCusShippingAddressModel()
        {
            ResEntity<ResConsumerShippingAddress> res = new ResEntity<ResConsumerShippingAddress>();
            // Uses Verification2 rather than Verification, and requires a Success code from it.
            client = new TALBEREN.Application.ToolWcfService.Common.Help.VerificationHelp().Verification2();
            if (client.Code != Code.Success)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }
            Stopwatch totalTimer = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // Asks for the customer's shipping addresses with arguments 1, 1 and an empty
                // string. The first converted address is returned when any exist.
                IEnumerable<ResCustomerShippingAddress> ShipAdressModel = new TALBEREN.Application.ToolService.WisdomStoreWcfService.DataCenter().GetCusShippingAddressList(user.CustomerId, 1, 1, "");
                if (ShipAdressModel.IsNotEmptyList())
                {
                    res.Data = ConvertMethod.ResToConsumerShippingAddress(ShipAdressModel).FirstOrDefault();
                }
                else
                {
                    var Model = new ZJCommonInfo(client);

                    // With no stored address, the customer's app skin is used as a fallback source
                    // for the store address.
                    var Skin = Model.GetResCustomerAPPSkin(new { CustomerId = user.CustomerId }.ToJson(), client, true);
                    if (Skin != null)
                    {
                        var List = Model.GetResAPPSkinDetails(null, new { APPSkinId = Skin?.APPSkinId }.ToJson());
                        // The fallback needs all three skin scenes, and brand and customer-service
                        // entries must have a ValueB. Otherwise Data stays null with no error
                        // code.
                        var StoreAddressInfo = List.FirstOrDefault(t => t.ScenesId == "StoreAddressInfo");
                        var BrandInfo = List.FirstOrDefault(t => t.ScenesId == "BrandInfo");
                        var CustomerServiceInfo = List.FirstOrDefault(t => t.ScenesId == "CustomerServiceInfo");
                        if (StoreAddressInfo.IsNotEmpty() && BrandInfo != null && BrandInfo.ValueB.IsNotEmpty() && CustomerServiceInfo != null && CustomerServiceInfo.ValueB.IsNotEmpty())
                        {
                            // The store address comes from ValueA to ValueD, the phone from the
                            // customer-service ValueB and the name from the brand ValueB, with
                            // fixed category 1 and address category 5.
                            ResConsumerShippingAddress AddressInfo = new ResConsumerShippingAddress()
                            {
                                AcceptProvince = StoreAddressInfo.ValueA,
                                AcceptCity = StoreAddressInfo.ValueB,
                                AcceptCounty = StoreAddressInfo.ValueC,
                                AcceptAddress = StoreAddressInfo.ValueD,
                                AcceptMobile = CustomerServiceInfo.ValueB,
                                AcceptName = BrandInfo.ValueB,
                                CategoryId = 1,
                                AddressCategory = 5
                            };
                            res.Data = AddressInfo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                res.Error(ex, new StackTrace().GetFrame(0).GetMethod().Name);
                res.Code = Code.TokenInvalid;
            }
            res.Costtime = CommonHelper.TimerEnd(totalTimer);
            return res;
        }

        /// <summary>
        /// 请求数据转Json，隐去密码字段
        /// </summary>
        /// <param name="data">请求数据</param>
        /// <returns>Json字符串</returns>
        private static string ToSafeJson(object data)
        {
            if (data == null)
            {
                return data.ToJson();
            }
            // Serialises the object and masks the three password fields with "******". Only
            // top-level properties that are present are replaced, and nested objects are left
            // unchanged.
            JObject json = JObject.Parse(data.ToJson());
            foreach (string name in new[] { "LoginPassword", "ManaPassword", "UserLoginPassword" })
            {
                if (json[name] != null)
                {
                    json[name] = "******";
                }
            }
            return json.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
