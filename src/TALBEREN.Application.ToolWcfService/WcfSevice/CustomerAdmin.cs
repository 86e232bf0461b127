/*
 * Serves the advisor-admin side of the store over WCF. It covers password login and token issue,
 * password change and reset, reading and editing advisor accounts, per-store statistics, and order
 * and consumer queries for the admin back office. Most operations first run request verification,
 * keep the verified header in the instance field client, and return that error unless its code is
 * acceptable. The header is then turned into a login user whose ids fill in values the request
 * leaves empty. Data comes from business-logic objects and from one static remote data client.
 * Every reply is an envelope with Code, Msg, Data and elapsed time, and the login-style operations
 * also write paired cache entries keyed from a new token.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 顾问体系管理员端
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class CustomerAdmin : ICustomerAdmin
    {
        /// <summary>
        /// Shared by every instance. The login operations write session profiles and token lookups
        /// here with an absolute expiry time, and ChangeCustomerParam removes the caller's profile
        /// entry.
        /// </summary>
        public static IStackCache redisCache = Learun.Cache.Factory.CacheFactory.StackCaChe();
        /// <summary>
        /// Second cache, used through host-group calls. GetVirtualLoginModel writes its "V1Token_"
        /// entry here, and the write-test method reads and writes both plain and host-group keys
        /// through it.
        /// </summary>
        public static ICache webCache = Learun.Cache.Factory.CacheFactory.CaChe();
        /// <summary>
        /// Request bodies are logged only when this setting is exactly the string "true"; any other
        /// configured value turns that logging off.
        /// </summary>
        public static string IsLog = Config.GetValue("InteIsLog");//默认开启

        /// <summary>
        /// Token lifetime in minutes, read once when the type is first used. Cache entries live
        /// this many minutes, while replies report this value times 60 minus 30 seconds. With 120,
        /// ExpireTime is 7170, so the client sees expiry half a minute before the cache drops the
        /// entry.
        /// </summary>
        public static int InteSignExpireTime = Config.GetValue("AdminInteSignExpireTime").ToInt(); //分钟 token有效期
        /// <summary>
        /// Static business object for the admin-account table. Login, password change, the admin
        /// check and the order statistics all go through this one instance.
        /// </summary>
        public static ClientCustomerAdminMainIBLL customerAdminMainBLL = new ClientCustomerAdminMainBLL();
        /// <summary>
        /// Lifetime in minutes for the two virtual-login entries. Unlike the static token lifetime,
        /// it is read again for every new service instance.
        /// </summary>
        private int InteSignMiniExpireTime = Config.GetValue("InteSignMiniExpireTime").ToInt(); //分钟 token有效期
        /// <summary>
        /// Secret mixed into the virtual-login key hash. The login signatures read the same setting
        /// from configuration directly rather than through this field.
        /// </summary>
        private string AppSecret = Config.GetValue("AppSecret");
        /// <summary>
        /// Static remote data client shared across instances and requests. Account info, PLUS info
        /// and certificate categories are all fetched through it.
        /// </summary>
        public static DataCenter dataService = null;
        public void DoWork()
        {
        }

        /// <summary>
        /// A faulted communication object cannot be reused, so the shared client is rebuilt when it
        /// is in that state. If the cast to ICommunicationObject gives null, the null-conditional
        /// makes the state test false and only the null test counts.
        /// </summary>
        public CustomerAdmin()
        {
            if (dataService == null || (dataService as ICommunicationObject)?.State == CommunicationState.Faulted)
            {
                dataService = new DataCenter();
            }
        }
        /// <summary>
        /// Verified request header for the current call. Each operation overwrites it first, and
        /// helpers such as TjCommon.GetUser, ZJCommonInfo and ZJOrderInfoV2 read it afterwards, so
        /// it must be set before they run.
        /// </summary>
        RequestHead<ClientEntity> client;

        #region 顾问客户端体系管理后台管理
        /// <summary>
        /// 登录
        /// 顾问账号端登陆接口
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerLogin> CustomerAdminLogin(ReqCustomerLogin data)
        {
            var res = new ResEntity<ResCustomerLogin>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            // Only a missing or expired token and an unverified phone stop the login. Other
            // verification codes fall through, so a caller without a valid session can still sign
            // in with name and password.
            if (client.Code == EnumCode.TokenIsNullOrExpired || client.Code == EnumCode.PhoneNotVerify)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }
            var sw = CommonHelper.TimerStart();
            Utils.WriteLog($" \t\t{MethodBase.GetCurrentMethod().Name} ");
            try
            {
                var loginUser = TjCommon.GetUser(client);

                //2、验证数据
                var customerId = (!data.CustomerId.IsEmpty()) ? data.CustomerId : loginUser?.CustomerId;
                // The request's CustomerId wins over the session user's. When both that id and
                // LoginName are empty there is nothing to look the account up by.
                if (data.LoginName.IsEmpty() && customerId.IsEmpty())
                {
                    res.Code = EnumCode.AccountNotExist;
                    res.Msg = "账号不存在！";
                    res.Data = null;
                    return res;
                }

                CustomerAdminMainEntity centityByQuery = null;

                // The lookup uses CustomerId whenever one is known and LoginName otherwise. A
                // supplied LoginName is therefore ignored whenever the request or the session
                // provides a customer id.
                if (customerId.IsNotEmpty())
                {
                    centityByQuery = customerAdminMainBLL.GetEntityByQuery(new { CustomerId = customerId }.ToJson());
                }
                else
                {
                    centityByQuery = customerAdminMainBLL.GetEntityByQuery(new { LoginName = data.LoginName }.ToJson());
                }
                // No admin row means the account is not a super administrator, and this is
                // reported with the password-error code.
                if (centityByQuery == null)
                {
                    res.Code = EnumCode.PWDError;
                    res.Msg = "账号不为超级管理员！";
                    res.Data = null;
                    return res;
                }
                // The submitted password is DES-encrypted with a key made of the row's PassKey
                // followed by the configured AppKey. The result is compared with the stored text
                // ignoring case. EditPassword writes stored passwords with the same key recipe, so
                // the two must stay in step.
                string loginPasswordDES = Learun.Util.DESEncrypt.Encrypt(data?.LoginPassword, centityByQuery?.PassKey + Config.GetValue("AppKey")); ;
                if (centityByQuery.LoginPassword.ToUpper() != loginPasswordDES.ToUpper())
                {
                    res.Data = null;
                    res.Code = EnumCode.PWDError;
                    res.Msg = "账号密码不正确！";
                    return res;
                }
                // This check runs after the password comparison, so a disabled account with a
                // wrong password reports the password error, not the disabled state.
                if (centityByQuery.EnabledMark != 1)
                {
                    res.Data = null;
                    res.Code = EnumCode.AccountDisabled;
                    res.Msg = "账号已禁用！";
                    return res;
                }
                //3、返回结果
                var resCustomer = new ResCustomerLogin();
                // Matching properties are copied from the admin row. UserId and
                // CustomerAdminMainId are then set explicitly from the row's CustomerId and
                // CustomerAdminMainId.
                Learun.Util.Common.CommonMethod.Mapper<ResCustomerLogin, CustomerAdminMainEntity>(centityByQuery, ref resCustomer);//用户资料
                resCustomer.UserId = centityByQuery.CustomerId;
                resCustomer.CustomerAdminMainId = centityByQuery.CustomerAdminMainId;

                // The token goes back to the client. Its derived cache name becomes the key under
                // which the profile is stored below.
                var token = WCFInterface.CreateToken();
                var tokenKey = WCFInterface.CacheTokenName(token);
                resCustomer.Token = token;
                resCustomer.ExpireTime = InteSignExpireTime * 60 - 30;//单位秒
                resCustomer.FailTime = DateTime.Now.AddSeconds(resCustomer.ExpireTime);

                // With ShowSign set to "true", the reply carries an upper-cased MD5 digest of
                // Token, AppId, Time and AppSecret concatenated and upper-cased. Fixed fallbacks
                // stand in when AppId or Time is empty.
                if (Config.GetValue("ShowSign") == "true")
                {
                    resCustomer.TempSign = (Md5Helper.Encrypt(("Token=" + token + "AppId=" + (client.AppId.IsEmpty() ? "32" : client.AppId) + "Time=" + (client.Time.IsEmpty() ? "123456789" : client.Time) + "AppSecret=" + Config.GetValue("AppSecret")).ToUpper(), 32))?.ToUpper();
                }
                #region 赋核心值
                res.Data = resCustomer;

                // Two entries get the same expiry: the profile under the token's cache name, and
                // the token itself under its key name. Both keys are derived from the token by
                // WCFInterface, so either can be found again from the token alone.
                redisCache.WriteCache(resCustomer, tokenKey, DateTime.Now.AddMinutes(InteSignExpireTime));

                redisCache.WriteCache(token, WCFInterface.CacheKeyName(token), DateTime.Now.AddMinutes(InteSignExpireTime));
                res.Msg = "登陆成功";
                res.Costtime = CommonHelper.TimerEnd(sw);
                res.Code = 0;
                #endregion
                Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            }
            catch (Exception ex)
            {
                // The error text records LoginName and CustomerId but leaves the password out.
                res.Error(new Exception(ex.Message + ";ErrData:" + new { LoginName = data?.LoginName, CustomerId = data?.CustomerId }.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }


        /// <summary>
        /// 钻石会员验证接口
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResVerificationInfo> ZjPlusLogin(ReqAccountPLUSInfo data)
        {
            // The raw request body is logged before verification, so requests that verification
            // then rejects are logged as well.
            if (IsLog == "true")
            {
                LogCommon.GetRequestJson(1, Learun.Util.Operat.OperationType.Login, MethodBase.GetCurrentMethod().Name, data.ToJson());
            }
            var res = new ResEntity<ResVerificationInfo>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            // Only a missing or expired token is rejected here. Unlike the admin login, an
            // unverified phone lets the call continue.
            if (client.Code == EnumCode.TokenIsNullOrExpired)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                // At least one of EnCode and UserId must be present. Both go into the lookup
                // filter, together with EnabledMark 1.
                if (data.EnCode.IsNotEmpty() || data.UserId.IsNotEmpty())
                {
                    //3、返回结果
                    var resVerificationInfo = new ResVerificationInfo();
                    // Requests with AppId "31" resolve the account from the local customer table
                    // and get fixed flag values. Every other AppId goes through
                    // ZJCommonInfo.GetAccountPLUSInfo and copies the flags it returns.
                    if (client.AppId == "31")
                    {
                        //成为钻石会员
                        var entity = new ClientCustomerMainBLL().GetList(new
                        {
                            EnabledMark = 1,
                            EnCode = data.EnCode,
                            CustomerId = data.UserId
                        }.ToJson()).FirstOrDefault();
                        if (entity == null)
                        {
                            res.Code = EnumCode.PWDError;
                            res.Msg = "账号不存在！";
                            res.Data = null;
                            return res;
                        }
                        resVerificationInfo.ExpireTime = InteSignExpireTime * 60 - 30;//单位秒
                        resVerificationInfo.EnCode = entity.EnCode;
                        resVerificationInfo.CustomerId = entity.CustomerId;
                        resVerificationInfo.CustomerEnCode = entity.EnCode;
                        // EnCode stands in as the display name when UserName is empty.
                        resVerificationInfo.UserName = entity.UserName.IsEmpty() ? entity.EnCode : entity.UserName;
                        resVerificationInfo.UserId = entity.CustomerId;
                        resVerificationInfo.LicenseCheckMark = 2;// 是否验证授权库存 1=是，2=否
                        resVerificationInfo.PlusTestMark = 1;//是否试验钻石 1=正常，2=试验
                        resVerificationInfo.PlusMark = 2;// 是否授权普通会员购买 1=是，2=否
                        resVerificationInfo.FailTime = DateTime.Now.AddSeconds(resVerificationInfo.ExpireTime);
                    }
                    else
                    {
                        //查询PLUS信息
                        var zjinfo = new ZJCommonInfo(client).GetAccountPLUSInfo(data);
                        // A failed remote lookup hands its own code and message straight back to
                        // the caller.
                        if (zjinfo.Code != EnumCode.Success)
                        {
                            res.Code = zjinfo.Code;
                            res.Msg = zjinfo.Msg;
                            res.Data = null;
                            return res;
                        }
                        resVerificationInfo.ExpireTime = InteSignExpireTime * 60 - 30;//单位秒
                        resVerificationInfo.EnCode = zjinfo.Data.Encode;
                        resVerificationInfo.CustomerId = zjinfo.Data.CustomerId;
                        resVerificationInfo.CustomerEnCode = zjinfo.Data.Encode;
                        resVerificationInfo.UserName = zjinfo.Data.Encode;
                        resVerificationInfo.UserId = zjinfo.Data.CustomerId;
                        resVerificationInfo.OnlineMark = zjinfo.Data.OnlineMark;
                        resVerificationInfo.LicenseCheckMark = zjinfo.Data.LicenseCheckMark;// 是否验证授权库存 1=是，2=否
                        resVerificationInfo.PlusTestMark = zjinfo.Data.PlusTestMark;//是否试验钻石 1=正常，2=试验
                        resVerificationInfo.PlusMark = zjinfo.Data.PlusMark;// 是否授权普通会员购买 1=是，2=否
                        resVerificationInfo.FailTime = DateTime.Now.AddSeconds(resVerificationInfo.ExpireTime);
                    }
                    var token = WCFInterface.CreateToken();
                    // Unlike the admin login, the profile key is built from EnCode and this
                    // method's name, not from the token. A second verification for the same EnCode
                    // therefore overwrites the first profile entry, while each token still gets
                    // its own key entry.
                    var tokenKey = WCFInterface.CacheTokenName(resVerificationInfo.EnCode, MethodBase.GetCurrentMethod().Name);

                    if (Config.GetValue("ShowSign") == "true")
                    {
                        resVerificationInfo.TempSign = (Md5Helper.Encrypt(("Token=" + token + "AppId=" + (client.AppId.IsEmpty() ? "32" : client.AppId) + "Time=123456789AppSecret=" + Config.GetValue("AppSecret")).ToUpper(), 32))?.ToUpper();
                    }

                    resVerificationInfo.Token = token;


                    res.Data = resVerificationInfo;

                    redisCache.WriteCache(resVerificationInfo, tokenKey, DateTime.Now.AddMinutes(InteSignExpireTime));

                    // The token's key entry stores "EnCode,ZjPlusLogin" rather than the token.
                    // That string points back at the profile key built above.
                    redisCache.WriteCache(resVerificationInfo.EnCode + "," + MethodBase.GetCurrentMethod().Name, WCFInterface.CacheKeyName(token), DateTime.Now.AddMinutes(InteSignExpireTime));
                    res.Msg = "访问成功，账号信息已缓存";
                }
                else
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "用户ID或者编码不能全为空。";
                    res.Data = null;
                    return res;
                }
            }
            catch (Exception ex)
            {
                // The exception text goes only to the log; the caller sees the generic
                // data-exception code and message.
                res.Code = EnumCode.ServerDataException;
                Utils.WriteLog($" {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} {ex.Message} ");
                res.Msg = "数据异常！";
                res.Data = null;
            }
            // Timing is taken after the try block. It covers the success and exception outcomes,
            // but not the early returns.
            res.Costtime = CommonHelper.TimerEnd(sw);
            Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            return res;
        }

        /// <summary>
        /// Changes or resets an admin password. Mode 0 needs the current password; mode 1 sets a
        /// new one without it.
        /// </summary>
        public ResEntity EditPassword(ReqEditPasswordModel data)
        {
            var res = new ResEntity().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            // Requires a fully successful verification, which is stricter than the two login
            // operations.
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var loginUser = TjCommon.GetUser(client);
                //2、请求第三方
                var customerId = (data.CustomerId.IsEmpty()) ? loginUser.CustomerId : data.CustomerId;
                // The request's CustomerId is used when present, otherwise the session user's.
                // Both being empty ends the call.
                if (customerId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "账号ID不能为空！";
                    return res;
                }
                //OperationType 1 重置密码
                int OperationType = data.OperationType.ToInt();
                // && binds tighter than ||, so this reads: mode 0 missing either password, or mode
                // 1 missing the new one. Any other mode, for example 2, passes here and then
                // matches neither branch, so the response returns as created and nothing is saved.
                if ((data.OriginalPassword.IsEmpty() || data.NewPassword.IsEmpty()) && OperationType == 0 || (OperationType == 1 && data.NewPassword.IsEmpty()))
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "密码不能为空！";
                    return res;
                }
                // Compares the raw strings. In reset mode an empty OriginalPassword with a
                // non-empty new one passes this test.
                if (data.OriginalPassword == data.NewPassword)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "新密码不能与旧密码相同！";
                    return res;
                }

                var centityByQuery = customerAdminMainBLL.GetEntityByQuery(new { CustomerId = customerId }.ToJson());
                if (centityByQuery == null)
                {
                    res.Code = EnumCode.PWDError;
                    res.Msg = "账号不存在！";
                    return res;
                }
                if (OperationType == 0)
                {
                    var oldPWDDES = DESEncrypt.Encrypt(data?.OriginalPassword, centityByQuery?.PassKey + Config.GetValue("AppKey"));
                    if (centityByQuery.LoginPassword.ToUpper() != oldPWDDES.ToUpper())
                    {
                        res.Code = EnumCode.PWDError;
                        res.Msg = "旧密码不正确！";
                        return res;
                    }
                    // A new PassKey is made first, from a 16-character lower-case MD5 of a
                    // generated id, because it forms part of the DES key. Swapping these two lines
                    // would encrypt under the old key while saving the new PassKey, and the next
                    // login comparison would fail.
                    centityByQuery.PassKey = Md5Helper.Encrypt(CommonHelper.GenerateStringID(), 16).ToLower();
                    centityByQuery.LoginPassword = Learun.Util.DESEncrypt.Encrypt(data.NewPassword, centityByQuery.PassKey + Config.GetValue("AppKey"));
                    customerAdminMainBLL.SaveEntity(centityByQuery.CustomerAdminMainId, centityByQuery);
                    res.Msg = "密码修改成功！";
                }
                else if (OperationType == 1)
                {
                    // The reset path skips the old-password check but rotates the PassKey and
                    // re-encrypts in the same order.
                    centityByQuery.PassKey = Md5Helper.Encrypt(CommonHelper.GenerateStringID(), 16).ToLower();
                    centityByQuery.LoginPassword = Learun.Util.DESEncrypt.Encrypt(data.NewPassword, centityByQuery.PassKey + Config.GetValue("AppKey"));
                    customerAdminMainBLL.SaveEntity(centityByQuery.CustomerAdminMainId, centityByQuery);
                    res.Msg = "密码重置成功！";
                }

            }
            catch (Exception ex)
            {
                // The error detail carries only the account id and the operation type, never
                // either password.
                res.Error(new Exception(ex.Message + ";ErrData:" + new { CustomerId = data?.CustomerId, OperationType = data?.OperationType }.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 顾问子账号详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerModel> GetAccountInfo(ReqAccountPLUSInfo data)
        {
            var res = new ResEntity<ResCustomerModel>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var loginUser = TjCommon.GetUser(client);
                // Only sessions that carry an admin main id may read sub-account details. The
                // request alone cannot supply one here.
                if (loginUser.CustomerAdminMainId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    res.Msg = "主账号无效！";
                    return res;
                }

                // The account is fetched through the shared remote data client by CustomerId and
                // EnCode. It is mapped onto the reply, and CustomerEnCode is filled from EnCode.
                var centityByQuery = dataService.GetAccountInfo(data.CustomerId, data.EnCode);

                //3、返回结果
                var resCustomer = new ResCustomerModel();
                Learun.Util.Common.CommonMethod.Mapper<ResCustomerModel, ClientCustomerMainEntity>(centityByQuery, ref resCustomer);//用户资料
                resCustomer.CustomerEnCode = centityByQuery.EnCode;

                res.Data = resCustomer;
                res.Code = 0;
                res.Msg = "获取成功！";

            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            return res;
        }

        /// <summary>
        /// 修改顾客信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity ChangeCustomerParam(ReqCustomerMainModel data)
        {
            var res = new ResEntity().Create();
            // Logging runs before the null check on data, so the received value is serialized as
            // is.
            if (IsLog == "true")
            {
                LogCommon.GetRequestJson(1, Learun.Util.Operat.OperationType.Login, MethodBase.GetCurrentMethod().Name, data.ToJson());
            }
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                if (data == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "请求数据为空，无法修改";
                    return res;
                }

                // The request's non-null fields are serialized and sent to a content check.
                var isContains = new ZJCommonInfo(client).IsContains(new ReqContains() { Context = data.ToJsonIgnoreNull() });
                // Rejection needs both a false Data and a non-success Code. Data false with Code
                // Success, or Data true with a failure code, both let the update go on.
                if (!isContains.Data.ToBool() && isContains.Code != EnumCode.Success)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = isContains.Msg;
                    return res;
                }

                // The target account is loaded by CustomerId alone.
                var centityByQuery = dataService.GetAccountInfo(data.CustomerId, null);

                if (centityByQuery == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "查无数据，无法修改";
                    return res;
                }

                //3、返回结果
                Learun.Util.Common.CommonMethod.Mapper<ClientCustomerMainEntity, ReqCustomerMainModel>(data, ref centityByQuery);//用户资料
                // Modify runs after the request fields have been mapped onto the loaded entity,
                // and takes its values from the verified client header.
                Learun.Util.Common.CommonMethod.Modify<ClientCustomerMainEntity, ClientEntity>(client.Data, ref centityByQuery);

                // The entity is saved keyed by CustomerId. Next, the caller's cached profile
                // entry, found by its token name, is removed; ?? supplies an empty key if no name
                // comes back.
                new CommonNaturalBLL<ClientCustomerMainEntity>().SaveEntity(centityByQuery, centityByQuery.CustomerId);

                //清除新登录条件
                redisCache.RemoveCache(WCFInterface.CacheTokenName(client.Data.Token) ?? "");

                res.Msg = "修改成功";

            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取该管理员账号下门店列表
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResCustomerModel>> GetAccountList(ReqCustomerAdminModel data)
        {
            var res = new ResEntity<List<ResCustomerModel>>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var loginUser = TjCommon.GetUser(client);
                // The call is rejected only when neither the session nor the request gives an
                // admin main id. The request's value is preferred when both exist.
                if (loginUser.CustomerAdminMainId.IsEmpty() && data.CustomerAdminMainId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "主账号无效！";
                    return res;
                }
                var CustomerAdminMainId = (!data.CustomerAdminMainId.IsEmpty()) ? data?.CustomerAdminMainId : loginUser.CustomerAdminMainId;
                // ComparePage turns the request pagination into a page object. When it yields
                // null, the record count below falls back to the list length.
                var page = ConvertObject.ComparePage(data?.Pagination);
                var resEntities = new ClientCustomerMainBLL().GetAccountList(new { CustomerAdminMainId = CustomerAdminMainId, SearchString = data.SearchString }.ToJson()
                    , page).ToList();

                // Statistics are fetched once for all listed customer ids joined with commas, not
                // row by row.
                if (resEntities.IsNotEmptyList())
                {
                    //计算关联成交客户数
                    var entities = new ClientCustomerClerkBLL().GetCustomerStatisticalList(new
                    {
                        CustomerId = data.CustomerId,
                        PlusMark = 6,
                        CustomerIds = string.Join(",", resEntities.Select(t => t.CustomerId)),
                        CustomerAdminMainId = CustomerAdminMainId,
                        GroupStringName = data.SearchString,
                        Mode = 2//esMark 1=只返回专属顾问，2=也返回非专属顾问
                    }.ToJson());

                    List<ResCustomerModel> data1 = new List<ResCustomerModel>();
                    foreach (var item in resEntities)
                    {
                        var entity = new ResCustomerModel();
                        Learun.Util.Common.CommonMethod.Mapper<ResCustomerModel, ResCustomerModel>(item, ref entity);
                        // Each row finds its statistics by CustomerId. Rows without a match get
                        // zero for all three counts.
                        var temp = entities.FirstOrDefault(t => t.CustomerId == item.CustomerId);
                        entity.ConfirmOrderCnt = temp?.ConfirmOrderCnt ?? 0;
                        entity.CumulativeOrdersCnt = temp?.CumulativeOrdersCnt ?? 0;
                        entity.CumulativeConsumersCnt = temp?.CumulativeConsumersCnt ?? 0;
                        data1.Add(entity);
                    }
                    // Sorts by confirmed orders, then cumulative orders, then cumulative
                    // consumers, all descending. Rows (3,10,5), (3,12,1) and (5,0,0) come out as
                    // (5,0,0), (3,12,1), (3,10,5).
                    res.Data = data1.OrderByDescending(t => t.ConfirmOrderCnt)
                        .ThenByDescending(t => t.CumulativeOrdersCnt)
                        .ThenByDescending(t => t.CumulativeConsumersCnt).ToList();
                }
                else
                {
                    // An empty result goes back unchanged, without any statistics lookup.
                    res.Data = resEntities;
                }
                res.RecordCount = page != null ? page.records : resEntities.Count();
                res.Code = 0;
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }


        /// <summary>
        /// 获取该管理员账号下门店列表的单版顾问和所有顾问的实绩统计
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResClerkStatisticalModel> GetCustomerStatisticalModel(ReqCustomerAdminModel data)
        {
            var res = new ResEntity<ResClerkStatisticalModel>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var loginUser = TjCommon.GetUser(client);
                if (loginUser.CustomerAdminMainId.IsEmpty() && data.CustomerAdminMainId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "主账号无效！";
                    return res;
                }
                var CustomerAdminMainId = (!data.CustomerAdminMainId.IsEmpty()) ? data?.CustomerAdminMainId : loginUser.CustomerAdminMainId;
                // One statistics query covers the admin's advisors, optionally narrowed by the
                // request's CustomerId.
                var resEntities = new ClientCustomerClerkBLL().GetCustomerStatisticalList(new
                {
                    CustomerId = data.CustomerId,
                    PlusMark = 6,
                    CustomerAdminMainId = CustomerAdminMainId,
                    Mode = 2//esMark 1=只返回专属顾问，2=也返回非专属顾问
                }.ToJson());

                // Without a CustomerId, the three counts and the order amount are summed over
                // every row, which gives zeros for an empty result. With one, the first row is
                // returned as is, or null when there is none.
                if (data.CustomerId.IsEmpty())
                {
                    //全部统计
                    var model = new ResClerkStatisticalModel()
                    {
                        ConfirmOrderCnt = resEntities.Sum(t => t.ConfirmOrderCnt),
                        CumulativeOrdersCnt = resEntities.Sum(t => t.CumulativeOrdersCnt),
                        CumulativeConsumersCnt = resEntities.Sum(t => t.CumulativeConsumersCnt),
                        CumulativeOrderAmount = resEntities.Sum(t => t.CumulativeOrderAmount),
                    };
                    res.Data = model;
                }
                else
                {
                    res.Data = resEntities.FirstOrDefault();
                }

                res.Msg = "获取成功!";
                res.Code = 0;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        /// <summary>
        /// 检验是否机构管理员
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<bool> CheckIsAdmin()
        {
            var res = new ResValueEntity<bool>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Data starts false. Only a matching enabled admin row sets it true.
                res.Data = false;
                var loginUser = TjCommon.GetUser(client);
                if (loginUser.CustomerId.IsEmpty())
                {
                    res.Code = EnumCode.PWDError;
                    res.Msg = "账号不存在或登录失效！";
                    res.Data = false;
                    return res;
                }
                // A session user counts as admin only when an admin row exists for its CustomerId,
                // has a non-empty id and has EnabledMark 1. A missing or disabled row still
                // returns Success, with Data false.
                var customerAdminMain = customerAdminMainBLL.GetEntityByQuery(new { CustomerId = loginUser.CustomerId }.ToJson());
                if (customerAdminMain != null && customerAdminMain.CustomerAdminMainId.IsNotEmpty())
                {
                    if (customerAdminMain.EnabledMark == 1)
                    {
                        res.Data = true;
                    }
                }
                res.Code = EnumCode.Success;
                res.Msg = "验证通过";
            }
            catch (Exception ex)
            {
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
                res.Data = false;
            }
            return res;
        }
        /// <summary>
        /// 获取顾问虚拟账号
        /// 顾问跳转小程序专用
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResVirtualLoginModel> GetVirtualLoginModel(ReqCustomerAdminModel data)
        {
            var res = new ResEntity<ResVirtualLoginModel>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var loginUser = TjCommon.GetUser(client);
                if (loginUser.CustomerAdminMainId.IsEmpty() && data.CustomerAdminMainId.IsEmpty())
                {
                    res.Code = EnumCode.AccountNotExist;
                    res.Msg = "主账号无效！";
                    return res;
                }
                // Both an admin main id, from the session or the request, and the target
                // CustomerId are needed to build the key.
                if (data.CustomerId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "账号ID不能为空！";
                    return res;
                }
                var CustomerAdminMainId = (!data.CustomerAdminMainId.IsEmpty()) ? data?.CustomerAdminMainId : loginUser.CustomerAdminMainId;

                ResVirtualLoginModel resData = new ResVirtualLoginModel();
                resData.CustomerAdminMainId = CustomerAdminMainId;
                resData.UnixTime = TjCommon.Gettime("0", 6).ToString();
                // The fresh token itself is never returned. Its cache name goes back as LoginKey,
                // and the token is embedded in the second cache key.
                var tmpToken = WCFInterface.CreateToken();
                var tokenKey = WCFInterface.CacheTokenName(tmpToken);
                resData.LoginKey = tokenKey;

                //logKey = CustomerAdminMainId+CustomerId+AppSecret + unixTime 大写md5加密
                var logKey = Md5Helper.Encrypt((resData.CustomerAdminMainId + data.CustomerId + AppSecret + resData.UnixTime).ToUpper(), 32);
                //写入缓存
                redisCache.WriteCache(logKey, resData.LoginKey, DateTime.Now.AddMinutes(InteSignMiniExpireTime));
                //写入登录Token
                webCache.HostWrite("ZJ_RedisHosts", "V1Token_" + tmpToken, logKey, new TimeSpan(0, InteSignMiniExpireTime, 0));

                res.Data = resData;

                res.Code = EnumCode.Success;
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            return res;
        }

        /// <summary>
        /// 测试 缓存是否按照配置的写入规则
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<string> GetVirtualLoginModelWrite(ReqCustomerAdminModel data)
        {
            // Built without Create() and without request verification. It writes one GUID under a
            // plain cache key and under a host-group key, each for one minute, then reads both
            // back.
            var res = new ResEntity<string>();
            try
            {

                var tmpToken = Guid.NewGuid().ToString();
                //写入缓存
                webCache.Write("Test01-Old", tmpToken, new TimeSpan(0, 1, 0));
                //写入登录Token
                webCache.HostWrite("ZJ_RedisHosts", "Test01-MIMETIA", tmpToken, new TimeSpan(0, 1, 0), 8, true);
                // String += treats a null Data as empty. Two successful reads give the
                // 36-character GUID twice, 72 characters in all, and a missed read adds nothing.
                res.Data += webCache.HostRead<string>("ZJ_RedisHosts", "Test01-MIMETIA");
                res.Data += webCache.Read<string>("Test01-Old");
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        #endregion

        /// <summary>
        /// AccountType是pc检验维护人账号参数
        /// 目前用于会员专属客服账号
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerLogin> GetAdminToken(ReqCustomerLogin data)
        {
            if (IsLog == "true")
            {
                LogCommon.GetRequestJson(1, Learun.Util.Operat.OperationType.Login, MethodBase.GetCurrentMethod().Name, data.ToJson());
            }

            var res = new ResEntity<ResCustomerLogin>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            // Same early rejection as the admin login: only a missing or expired token, or an
            // unverified phone.
            if (client.Code == EnumCode.TokenIsNullOrExpired || client.Code == EnumCode.PhoneNotVerify)
            {
                res.Error(client);
                res.Data = null;
                return res;
            }

            var sw = CommonHelper.TimerStart();

            Utils.WriteLog($" \t\t{MethodBase.GetCurrentMethod().Name} ");
            try
            {
                var resCustomer = new ResCustomerLogin();
                // The session profile is reused when the header has an admin main id and its
                // FailTime is at least five minutes past. A FailTime ten minutes ago copies the
                // header data; exactly five minutes ago enters the branch, but the strict inner
                // test copies nothing and leaves the profile empty. Every other case loads the
                // admin row by the request's CustomerAdminMainId.
                if (client.Code != EnumCode.AccountNotExist && client.Data != null && !client.Data.CustomerAdminMainId.IsEmpty() && client.Data.FailTime <= DateTime.Now.AddMinutes(-5))
                {
                    if (client.Data.FailTime < DateTime.Now.AddMinutes(-5))
                    {
                        Learun.Util.Common.CommonMethod.Mapper<ResCustomerLogin, ClientEntity>(client.Data, ref resCustomer);
                    }
                }
                else
                {
                    CustomerAdminMainEntity centityByQuery = null;

                    //3、返回结果

                    if (data.CustomerAdminMainId.IsEmpty())
                    {
                        res.Code = EnumCode.PWDError;
                        res.Msg = "管理员账号ID异常！";
                        res.Data = null;
                        return res;
                    }
                    // This lookup is by CustomerAdminMainId only, with no password. The not-found
                    // and disabled checks match the login's.
                    centityByQuery = customerAdminMainBLL.GetEntityByQuery(new { CustomerAdminMainId = data.CustomerAdminMainId }.ToJson());
                    if (centityByQuery == null)
                    {
                        res.Code = EnumCode.PWDError;
                        res.Msg = "账号不为超级管理员！";
                        res.Data = null;
                        return res;
                    }
                    if (centityByQuery.EnabledMark != 1)
                    {
                        res.Code = EnumCode.AccountDisabled;
                        res.Msg = "账号已禁用！";
                        res.Data = null;
                        return res;
                    }

                    Learun.Util.Common.CommonMethod.Mapper<ResCustomerLogin, CustomerAdminMainEntity>(centityByQuery, ref resCustomer);//用户资料
                    resCustomer.UserId = centityByQuery.CustomerId;
                    resCustomer.CustomerAdminMainId = centityByQuery.CustomerAdminMainId;
                }

                // A new token is issued in both branches, with the same lifetime arithmetic,
                // optional signature and two cache writes as the admin login.
                var token = WCFInterface.CreateToken();
                var tokenKey = WCFInterface.CacheTokenName(token);
                resCustomer.Token = token;
                resCustomer.ExpireTime = InteSignExpireTime * 60 - 30;//单位秒
                resCustomer.FailTime = DateTime.Now.AddSeconds(resCustomer.ExpireTime);
                if (Config.GetValue("ShowSign") == "true")
                {
                    resCustomer.TempSign = (Md5Helper.Encrypt(("Token=" + token + "AppId=" + (client.AppId.IsEmpty() ? "32" : client.AppId) + "Time=" + (client.Time.IsEmpty() ? "123456789" : client.Time) + "AppSecret=" + Config.GetValue("AppSecret")).ToUpper(), 32))?.ToUpper();
                }
                #region 赋核心值
                res.Data = resCustomer;

                redisCache.WriteCache(resCustomer, tokenKey, DateTime.Now.AddMinutes(InteSignExpireTime));

                redisCache.WriteCache(token, WCFInterface.CacheKeyName(token), DateTime.Now.AddMinutes(InteSignExpireTime));
                res.Msg = "获取成功";
                res.Costtime = CommonHelper.TimerEnd(sw);
                res.Code = 0;
                #endregion
                Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.ServerDataException;
                // Keeps only the text before the first full-width full stop, so a message "A。B" is
                // shown as "服务端异常！A". The full message goes to the request log.
                var endIndex = ex.Message.IndexOf("。");
                res.Msg = "服务端异常！" + (endIndex >= 0 ? ex.Message.Substring(0, endIndex) : ex.Message);
                res.Data = null;
                LogCommon.GetRequestJson(1, Learun.Util.Operat.OperationType.Login, MethodBase.GetCurrentMethod().Name, data.ToJson(), res.Msg + ";errmsg：" + ex.Message);
            }
            return res;
        }

        #region 顾客专属客服端方法

        /// <summary>
        /// 订单核销-统计接口，机构端
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResClerkStatisticalModel> GetPendingStatisticalModel(ReqCustomerAdminModel data)
        {
            var res = new ResEntity<ResClerkStatisticalModel>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var loginUser = TjCommon.GetUser(client);

                // A target CustomerId is required; the admin main id is passed through from the
                // request as given.
                if (data.CustomerId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "账号无效！";
                    return res;
                }

                var resEntities = new ClientCustomerClerkBLL().GetPendingStatisticalModel(new
                {
                    AcceptType = data.AcceptType,
                    PlusMark = 6,
                    CustomerId = data.CustomerId,
                    CustomerAdminMainId = data.CustomerAdminMainId,
                    Mode = 2//esMark 1=只返回专属顾问，2=也返回非专属顾问
                }.ToJson());

                if (resEntities.IsNotEmptyList())
                {
                    //单一专属顾问
                    if (resEntities.Count() == 1)
                    {
                        //订单类型 1=邮寄单，2=自取单
                        ResClerkStatisticalModel model = new ResClerkStatisticalModel();
                        // With a single row, the returned object is that row itself. Its
                        // ConfirmOrderCnt goes into MailOrderCnt or SelfPickupOrderCnt by
                        // AcceptType, so a row with AcceptType 2 and 5 confirmed orders gives 0
                        // and 5.
                        model = resEntities.FirstOrDefault();
                        model.MailOrderCnt = model.AcceptType == 1 ? model.ConfirmOrderCnt.ToInt() : 0;
                        model.SelfPickupOrderCnt = model.AcceptType == 2 ? model.ConfirmOrderCnt.ToInt() : 0;
                        res.Data = model;
                    }
                    else
                    {
                        //全部统计
                        var model = new ResClerkStatisticalModel()
                        {
                            MailOrderCnt = resEntities.Where(t => t.AcceptType == 1).Sum(t => t.ConfirmOrderCnt).ToInt(),
                            SelfPickupOrderCnt = resEntities.Where(t => t.AcceptType == 2).Sum(t => t.ConfirmOrderCnt).ToInt(),
                        };
                        // With several rows, confirmed orders are summed per AcceptType. Rows
                        // (1,4), (2,3), (1,2) give 6 mail and 3 self-pickup orders, and rows of
                        // any other type count toward neither.
                        res.Data = model;
                    }
                }
                else
                {
                    // No rows gives a zeroed model rather than null.
                    res.Data = new ResClerkStatisticalModel();
                }
                res.Msg = "获取成功!";
                res.Code = 0;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }


        /// <summary>
        /// 获取商城订单列表统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerModel>> GetStatisticOrderList(ReqPlusOrderList data)
        {
            var res = new ResEntity<List<ResCustomerModel>>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                // Pagination and filtering are handed to the admin business object. The response
                // gets only Data and timing here.
                var page = ConvertObject.ComparePage(data.Pagination);

                res.Data = customerAdminMainBLL.GetStatisticOrderList(data, page).ToList();

            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }


        /// <summary>
        /// 获取机构端订单列表
        /// 使用机构token
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResOrderListModel>> GetOrderList(ReqPlusOrderList data)
        {
            #region 验证
            var res = new ResEntity<List<ResOrderListModel>>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            #region 基础验证
            if (data.OrderSearch == null)
            {
                res.Code = EnumCode.Fail;
                res.Msg = "搜索不能为null！";
                return res;
            }
            if (data.CustomerId.IsEmpty())
            {
                res.Code = EnumCode.Fail;
                res.Msg = "平台账号信息异常！";
                return res;
            }
            #endregion
            #endregion
            try
            {
                var orderService = new StoreClientOrderBLL();
                var orderEntryService = new StoreClientOrderEntryBLL();
                var page = ConvertObject.ComparePage(data.Pagination);

                var orderIds = new List<string>();
                // A search string is first resolved to matching order ids, which then limit the
                // order query. Without one, the id list stays empty.
                if (!data.OrderSearch.SearchString.IsEmpty())
                {
                    orderIds = orderService.GetOrderIds(data.OrderSearch.SearchString).ToList();
                }


                var loginUser = TjCommon.GetUser(client);
                var consumerMain = dataService.GetAccountInfo(data.CustomerId, null);

                var resOrderList = orderService.GetOrderList(data, page, orderIds);
                var orderIdData = resOrderList.Select(x => x.OrderId).ToList();
                // Entries are loaded only for the orders on this page.
                var resOrderEntryList = orderEntryService.GetOrderEntryForOrderId(orderIdData);
                //获取证书
                var certificateIds = resOrderList.Where(y => !y.CertificateId.IsEmpty())
                    .Select(x => x.CertificateId).ToList();

                var resCertificateCategoryEntityList = dataService.GetCertificateCategoryList("");

                List<ResClerkConsumerModel> resClerkConsumerModel = new List<ResClerkConsumerModel>();
                //获取顾客(自然人)与顾问
                if (orderIdData.IsNotEmptyList())
                {
                    // Consumer ids are read for this page's orders under the session user's
                    // CustomerId, and empty ids are dropped.
                    var consumerIdArray = orderService.GetWcfPageList(null, new
                    {
                        orderIds = string.Join(",", orderIdData),
                        customerId = loginUser.CustomerId
                    }.ToJson()).Where(t => t.ConsumerMainId.IsNotEmpty()).Select(t => t.ConsumerMainId).ToList();

                    // When orders exist but none has a consumer id, the call ends with Code 0 and
                    // null Data instead of an order list.
                    if (consumerIdArray.IsNotEmptyList() == false)
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(sw);
                        res.Code = 0;
                        res.Data = null;
                        return res;
                    }

                    resClerkConsumerModel = new ClientConsumerMainBLL().GetResClerkConsumerList(new
                    {
                        CustomerId = loginUser.CustomerId,
                        ConsumerMainIds = string.Join(",", consumerIdArray),
                    }.ToJson());
                }

                #region 搜索条件传递
                // The role flag looked up under channel "Four9ToThree9Mark" is passed into the
                // conversion as a search option.
                var searchExpendModel = new SearchExpendModel();
                //是否神话会员标识
                searchExpendModel.Four9ToThree9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                #endregion

                // One conversion call combines the orders, entries, certificate categories,
                // account, consumer-advisor pairs and that flag into the reply list.
                res.Data = OrderDataConvertV2.GetResOrderList(resOrderList, resOrderEntryList, resCertificateCategoryEntityList, consumerMain, resClerkConsumerModel, searchExpendModel);
                res.Costtime = CommonHelper.TimerEnd(sw);
                Utils.WriteLog($"used {res.Costtime}\t {MethodBase.GetCurrentMethod().Name} ");
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 顾客专属客服端订单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResPlusOrderListModel>> GetMallOrderList(ReqPlusOrderList data)
        {
            #region 验证
            var res = new ResEntity<List<ResPlusOrderListModel>>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            #region 基础验证
            if (data.OrderSearch == null)
            {
                res.Code = EnumCode.Fail;
                res.Msg = "参数OrderSearch不能为null！";
                return res;
            }
            #endregion
            #endregion
            try
            {
                var loginUser = TjCommon.GetUser(client);

                if (loginUser.CustomerAdminMainId.IsEmpty() && data.CustomerAdminMainId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "主账号无效！";
                    return res;
                }
                var CustomerAdminMainId = (!data.CustomerAdminMainId.IsEmpty()) ? data?.CustomerAdminMainId : loginUser.CustomerAdminMainId;
                // The resolved admin id is written back into the request, so the downstream order
                // query filters by it.
                data.CustomerAdminMainId = CustomerAdminMainId;
                if (data.CustomerId.IsEmpty() && CustomerAdminMainId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "平台账号信息异常！";
                    return res;
                }

                // Account existence is checked through the remote data client. A null result is
                // reported to the caller as not logged in.
                var customerId = (data.CustomerId.IsEmpty()) ? loginUser.CustomerId : data.CustomerId;
                if (dataService.GetAccountInfo(customerId, null) == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "请先登录！";
                    return res;
                }
                var orderService = new StoreClientOrderTocBLL();
                var orderEntryService = new StoreClientOrderEntryTocBLL();
                var page = ConvertObject.ComparePage(data.Pagination);

                var orderIds = new List<string>();
                if (data.OrderSearch.SearchString.IsNotEmpty())
                {
                    // Here search strings resolve through order entries, whereas GetOrderList
                    // resolves them through orders.
                    orderIds = orderEntryService.GetOrderIds(data.OrderSearch.SearchString).ToList();
                }
                // ConversionOrderTime is forced to 2 on the request before it reaches the order
                // query.
                data.ConversionOrderTime = 2;

                var resOrderList = orderService.GetOrderList(data, page, orderIds);
                var orderIdData = resOrderList.Select(x => x.OrderId).ToList();
                var resOrderEntryList = orderEntryService.GetOrderEntryForOrderId(orderIdData);
                var accountList = new ClientCustomerMainBLL().GetAccountList(new { CustomerAdminMainId = CustomerAdminMainId }.ToJson(), null).ToList();
                // PLUS info is fetched for the one requested customer when CustomerId is set,
                // otherwise for every account under the admin.
                var zjplusList = dataService.GetAccountPLUSInfoForUserIds(!data.CustomerId.IsEmpty() ? new List<string>() { data.CustomerId } : accountList.Select(t => t.CustomerId).ToList());
                //证书组信息
                var resCertificateCategoryEntityList = dataService.GetCertificateCategoryList("");
                var goldIds = resOrderEntryList.Select(x => x.GoodsId).ToList();
                List<ResClerkConsumerModel> resClerkConsumerModel = new List<ResClerkConsumerModel>();
                //获取顾客(自然人)与顾问
                if (orderIdData.IsNotEmptyList())
                {
                    // Unlike GetOrderList, consumer ids are read for the page's orders without a
                    // customer filter.
                    var consumerIdArray = new StoreClientOrderBLL().GetWcfPageList(null, new
                    {
                        orderIds = string.Join(",", orderIdData)
                    }.ToJson()).Where(t => t.ConsumerMainId.IsNotEmpty()).Select(t => t.ConsumerMainId).ToList();

                    // When no consumer ids turn up, the message and code are set but processing
                    // goes on, and the message is later replaced by the success text.
                    if (consumerIdArray.IsNotEmptyList())
                    {
                        resClerkConsumerModel = new ClientConsumerMainBLL().GetResClerkConsumerList(new
                        {
                            ConsumerMainIds = string.Join(",", consumerIdArray),
                        }.ToJson());
                    }
                    else
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(sw);
                        res.Code = 0;
                    }
                }
                var baseGold = new ZJCommonInfo(client).GetBaseGoldPrice(null, null).Data;

                var data1 = OrderDataConvertV2.ResToCustomPlusOrderList(resOrderList, resOrderEntryList, zjplusList, resCertificateCategoryEntityList, resClerkConsumerModel, null, client);
                res.Data = data1;

                res.RecordCount = page != null ? page.records : data1.Count();
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 商城订单明细
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResPlusOrderEntry> GetMallOrderEntry(ReqPlusOrderEntry data)
        {
            #region 验证
            var res = new ResEntity<ResPlusOrderEntry>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            #region 基础验证
            // Either OrderId or OrderNo is enough. When only OrderNo is given, it is copied into
            // OrderId and the lookup searches by that value.
            if (data.OrderId.IsEmpty() && data.OrderNo.IsEmpty())
            {
                res.Code = EnumCode.Fail;
                res.Msg = "参数OrderId不能为空！";
                res.Data = null;
                return res;
            }
            #endregion
            #endregion
            try
            {
                if (dataService.GetAccountInfo(data.CustomerId, null) == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "请先登录！";
                    res.Data = null;
                    return res;
                }
                var orderService = new StoreClientOrderTocBLL();
                var orderEntryService = new StoreClientOrderEntryTocBLL();
                //解析请求参数
                if (data.OrderId.IsEmpty())
                {
                    data.OrderId = data.OrderNo;
                }
                // The order lookup gets the order id, the customer id and the request's UniqueId
                // together.
                var resOrder = orderService.GetOrder(data.OrderId, data.CustomerId, data.UniqueId);
                if (resOrder == null)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "没有找到您的定单！";
                    res.Data = null;
                    return res;
                }
                //确定订单有专属顾问,则更新专属顾问ID
                if (resOrder.UniqueId.IsEmpty() && resOrder.OrderCategory == 6 && data.UniqueId.IsNotEmpty())
                {
                    // An order of category 6 with no UniqueId takes the request's value and is
                    // saved at once, so the assignment persists even if later steps throw.
                    resOrder.UniqueId = data.UniqueId;
                    orderService.SaveEntity(resOrder.OrderId, resOrder);
                }

                var orderIdss = new List<string>();
                orderIdss.Add(resOrder.OrderId);

                var resOrderEntryList = orderEntryService.GetOrderEntryForOrderId(orderIdss);
                var orderEntryIds = resOrderEntryList.Select(t => t.OrderEntryId);
                TjCommon.GetUser(client);

                // The certificate defaults to an empty entity. Only when the account's PLUS info
                // has a PlusCertificateId is the first matching category used instead.
                var resCustomer = dataService.GetAccountPLUSInfoForUserId(data.CustomerId);
                //证书信息
                var certificateModel = new CertificateCategoryEntity();
                if (resCustomer != null && !resCustomer.PlusCertificateId.IsEmpty())
                {
                    certificateModel = dataService.GetCertificateCategoryList(resCustomer.PlusCertificateId).FirstOrDefault();
                }

                var resGoldIds = resOrderEntryList.Select(x => x.GoodsId).ToList();

                //获取顾客(自然人)与顾问
                var resClerkConsumerModel = new List<ResClerkConsumerModel>();
                if (orderIdss.IsNotEmptyList())
                {

                    // The ids collected here are each order's UniqueId, not ConsumerMainId, and
                    // they feed the consumer lookup below.
                    var consumerIdArray = new StoreClientOrderTocBLL().GetPageList(null, new
                    {
                        orderIds = string.Join(",", orderIdss),
                        customerId = data.CustomerId
                    }.ToJson()).Select(t => t.UniqueId).ToList();

                    // Missing ids set Code 0 and null Data, but processing goes on, and Data is
                    // replaced once the entry is built.
                    if (consumerIdArray.IsNotEmptyList() == false)
                    {
                        res.Msg = "订单无顾问及顾客信息！";
                        res.Costtime = CommonHelper.TimerEnd(sw);
                        res.Code = 0;
                        res.Data = null;
                    }
                    else
                    {
                        resClerkConsumerModel = new ClientConsumerMainBLL().GetResClerkConsumerList(new
                        {
                            CustomerId = data.CustomerId,
                            ConsumerMainIds = string.Join(",", consumerIdArray),
                        }.ToJson());
                    }
                }
                //返回数据
                var resData = new ResPlusOrderEntry();
                var bateGoldPrice = new ZJCommonInfo(client).GetBaseGoldPrice(null, null).Data;
                // The entry is assembled from the order, its entries, the certificate, the base
                // gold price from ZJCommonInfo and the consumer data.
                OrderDataConvertV2.ResToPlusOrderEntry(resOrder, resOrderEntryList, certificateModel, bateGoldPrice, resClerkConsumerModel, ref resData);
                //预支付折扣处理
                if (resOrder.TotalCouponPrice > 0)
                {
                    // A positive coupon total on the order overrides whatever the conversion
                    // placed in TotalCouponPrice.
                    resData.TotalCouponPrice = resOrder.TotalCouponPrice.Value;
                }
                #region 状态处理
                //微信支付补偿支付功能逻辑
                var wxPayMark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "WxPayMark" }).Data.ToBool();
                // With the role flag under "WxPayMark" on, an order in state 1 whose PaymentState
                // is not 3 is relabelled as awaiting payment.
                if (resData.OrderState == 1 && wxPayMark && resData.PaymentState != 3)
                {
                    resData.OrderStateKey = "WaitPayment";
                    resData.OrderStateName = " 待付款";
                }
                #endregion
                resData.OrderCategory = resOrder.OrderCategory.ToInt();
                res.Data = resData;
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        /// <summary>
        /// 编辑订单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResEditTocOrder> EditOrder(ReqEditOrder data)
        {
            var res = new ResEntity<ResEditTocOrder>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            #region 参数处理
            // These steps run outside any try block, so an exception from GetUser or from the
            // delegated call is not turned into an error response.
            var loginUser = TjCommon.GetUser(client);
            var CustomerAdminMainId = (!data.CustomerAdminMainId.IsEmpty()) ? data?.CustomerAdminMainId : loginUser.CustomerAdminMainId;
            data.CustomerAdminMainId = CustomerAdminMainId;
            if (data.CustomerId.IsEmpty() && CustomerAdminMainId.IsEmpty())
            {
                res.Code = EnumCode.Fail;
                res.Msg = "平台账号信息异常！";
                return res;
            }
            if (data.OrderId.IsEmpty())
            {
                res.Code = EnumCode.Fail;
                res.Msg = "订单ID不能为空！";
                return res;
            }
            #endregion
            // The response is replaced by the delegate's result, and only Costtime is added to it
            // afterwards.
            res = new ZJOrderInfoV2(client).EditOrder(data);
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }


        /// <summary>
        /// 转单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity ApiTransferOrder(ReqConversionOrder data)
        {
            var res = new ResEntity().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                var loginUser = TjCommon.GetUser(client);
                var CustomerAdminMainId = (!data.CustomerAdminMainId.IsEmpty()) ? data?.CustomerAdminMainId : loginUser.CustomerAdminMainId;
                data.CustomerAdminMainId = CustomerAdminMainId;
                if (data.CustomerId.IsEmpty() && CustomerAdminMainId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "平台账号信息异常！";
                    return res;
                }
                // After the admin id is resolved into the request, the transfer is delegated, and
                // its result replaces the response.
                res = new ZJOrderInfoV2(client).ApiTransferOrder(data);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }
        /// <summary>
        /// 商城订单集合验证
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity CheckMallOrderList(ReqPlusOrderEntry data)
        {
            var res = new ResEntity().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            #region 基础验证
            if (!data.OrderIds.IsNotEmptyList())
            {
                res.Code = EnumCode.Fail;
                res.Msg = "订单ID 集合不能为空！";
                return res;
            }
            #endregion
            try
            {
                var loginUser = TjCommon.GetUser(client);
                var orderService = new StoreClientOrderTocBLL();

                // Orders are loaded by the requested ids, with an empty filter object and no
                // paging.
                var orderList = orderService.GetOrderList(new ReqPlusOrderList(), null, data.OrderIds);
                var resData = new List<ResPlusOrderListModel>();

                foreach (var item in orderList)
                {
                    var entity = new ResPlusOrderListModel();
                    // Orders with AcceptType 1 are left out of the result.
                    if (item.AcceptType == 1) { continue; }

                    //非代付款订单跳过
                    if (item.OrderState != 1 || item.PaymentState != 1 || item.EnabledMark.Value != 1) { continue; }

                    //拆单时间点
                    var orderCloseStartTime = Config.GetValue("OrderCloseStartTime").ToDouble();
                    var orderCloseEndTime = Config.GetValue("OrderCloseEndTime").ToDouble();
                    // The configured conversion time is multiplied by 60 before use, so a setting
                    // of 0.5 becomes 30.
                    var conversionOrderTime = Config.GetValue("ConversionOrderTime").ToDouble() * 60;//配置了新的统一转换时间
                    // The countdown helper gets the order's creation time, that value and the
                    // configured start and end hours. A Mark of 1 drops the order from the result.
                    var entity1 = Utils.CheckCountdown_20210521(item.CreateDate.Value, conversionOrderTime, orderCloseStartTime, orderCloseEndTime, 2);
                    if (entity1.Mark == 1)
                    {
                        continue;
                    }
                    // CountdownMinutes is turned into whole seconds, with halves rounded away from
                    // zero: 12.5 minutes gives 750, and 2.5 seconds rounds to 3.
                    entity.OrderCloseTime = Math.Round(entity1.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                    entity.OrderCloseMark = 1;
                    entity.OrderCloseStartTime = orderCloseStartTime.ToString();
                    entity.OrderCloseEndTime = orderCloseEndTime.ToString();

                    // OrderCloseMark was just set to 1, so this block always runs and replaces the
                    // hour numbers with clock times for today. A start of 9.5 becomes 09:30:00; an
                    // end of 22 becomes one millisecond before 22:00, shown as 21:59:59, in the
                    // current culture's format.
                    if (entity.OrderCloseMark == 1)
                    {
                        entity.OrderCloseStartTime = DateTime.Now.Date.AddHours(Config.GetValue("OrderCloseStartTime").ToDouble()).ToLongTimeString();
                        entity.OrderCloseEndTime = DateTime.Now.Date.AddHours(Config.GetValue("OrderCloseEndTime").ToDouble()).AddMilliseconds(-1).ToLongTimeString();
                    }


                    resData.Add(entity);
                }
                //忽略或跳过无法提单的订单
                if (resData.Count() == data.OrderIds.Count())
                {
                    // Success is judged by count alone: every requested id must have produced a
                    // kept row.
                    res.Code = EnumCode.Success;
                    res.Msg = "请求成功！";
                }
                else
                {
                    // Otherwise, the order numbers of kept rows whose OrderId is among the
                    // requested ids are listed in the message with a failure code. If none
                    // qualify, a generic refresh message is returned instead.
                    var resstr = resData.Where(t => data.OrderIds.Contains(t.OrderId)).Select(t => t.OrderNo).ToList();
                    if (resstr.IsNotEmptyList())
                    {
                        var message = string.Join(",", resstr);
                        res.Msg = "请求成功！部分订单无法提单【" + message + "】";
                        res.Code = EnumCode.Fail;
                    }
                    else
                    {
                        res.Code = EnumCode.Fail;
                        res.Msg = "数据异常，请刷新后重新提单！";
                    }

                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取机构端顾客列表统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerModel>> GetStatisticConsumerList(ReqCustomerAdminModel data)
        {
            var res = new ResEntity<List<ResCustomerModel>>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            try
            {
                // Paging and filtering are handed to a new admin business object. The response
                // sets Data and timing only.
                var page = ConvertObject.ComparePage(data.Pagination);

                res.Data = new ClientCustomerAdminMainBLL().GetStatisticConsumerList(data, page).ToList();
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }
        /// <summary>
        /// 主账号顾客统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResStatisticConsumerModel> GetStatisticConsumerModel(ReqCustomerAdminModel data)
        {
            var res = new ResEntity<ResStatisticConsumerModel>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            var loginUser = TjCommon.GetUser(client);

            try
            {
                // Consumer statistics come from the consumer-tag business object, filtered by the
                // request's CustomerId with no paging.
                var centityByQuery = new ConsumerTagMainBLL().GetStatisticConsumerModel(new { CustomerId = data.CustomerId }.ToJson(), null);

                res.Data = centityByQuery;
                res.Msg = "获取成功!";
                res.Code = 0;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        #region 机构
        /// <summary>
        /// 顾客管理机构端
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResConsumerMainModel>> GetResConsumerList(ReqCustomerAdminModel data)
        {
            var res = new ResEntity<List<ResConsumerMainModel>>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            #region 基础验证
            try
            {

                var loginUser = TjCommon.GetUser(client);

                if (loginUser.CustomerAdminMainId.IsEmpty() && data.CustomerAdminMainId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "主账号无效！";
                    return res;
                }

                // The request's admin main id is preferred over the session's.
                var customerAdminMainId = (!data.CustomerAdminMainId.IsEmpty()) ?
                    data?.CustomerAdminMainId : loginUser.CustomerAdminMainId;

                if ((customerAdminMainId.IsEmpty() && data.CustomerId.IsEmpty()))
                {
                    res.Msg = "客户ID不能为空!";
                    res.Costtime = CommonHelper.TimerEnd(sw);
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    return res;
                }
                #endregion
                var page = ConvertObject.ComparePage(data?.Pagination);

                // The resolved admin main id goes into the CustomerId filter and the request's
                // CustomerId into ClerkId, so the list is scoped to the admin's consumers.
                var resData = new ClientConsumerMainBLL().GetConsumerPageList(new
                {
                    CustomerId = customerAdminMainId,
                    ClerkId = data.CustomerId,
                    SearchString = data.SearchString
                }.ToJson(), page).ToList();
                res.Data = resData;

                // With paging, the total comes from the page object's record count; without it,
                // from the returned list's length.
                res.RecordCount = (page != null) ? page.records : resData.Count();
                res.Msg = "获取成功!";
                res.Code = 0;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }
        #endregion

        /// <summary>
        /// 顾客专属客服端-顾客详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data)
        {
            var res = new ResEntity<ResConsumerMainModel>().Create();
            //1、验参
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var sw = CommonHelper.TimerStart();
            var loginUser = TjCommon.GetUser(client);

            try
            {
                var customerEntityBLL = new ClientConsumerMainBLL();
                if (data.ConsumerMainId.IsEmpty())
                {
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(sw);
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    return res;
                }
                // The first query requires ClerkMark 1 together with the customer and consumer
                // ids. No row gives a warning log entry and a failure reply.
                var resData = customerEntityBLL.GetConsumerPageList(new
                {
                    CustomerId = data.CustomerId,
                    ConsumerMainId = data.ConsumerMainId,
                    ClerkMark = 1
                }.ToJson(), null).FirstOrDefault();
                if (resData == null)
                {
                    res.Msg = "用户数据不存在或未授权手机号!";
                    res.Costtime = CommonHelper.TimerEnd(sw);
                    res.Code = EnumCode.Fail;
                    res.Data = null;
                    Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg=" + res.Msg);
                    return res;
                }
                // When the row has no ConsumerCode, the consumer entity is loaded and saved back
                // through SaveEntity. The list is then queried again without ClerkMark and
                // converted, and that result replaces resData.
                if (resData != null && resData.ConsumerCode.IsEmpty())
                {
                    //修复phone为空
                    var entity = customerEntityBLL.GetEntityByQuery(new { ConsumerMainId = data.ConsumerMainId }.ToJson());
                    if (entity == null)
                    {
                        res.Msg = "用户数据不存在或未授权手机号!";
                        res.Costtime = CommonHelper.TimerEnd(sw);
                        res.Code = EnumCode.Fail;
                        res.Data = null;
                        return res;
                    }
                    customerEntityBLL.SaveEntity(entity.ConsumerMainId, entity);
                    resData = ConvertMethod.ResToConsumerMainModel(customerEntityBLL.GetConsumerPageList(new
                    {
                        CustomerId = data.CustomerId,
                        ConsumerMainId = data.ConsumerMainId
                    }.ToJson(), null), null).FirstOrDefault();
                }
                // Advisor contact fields are filled only when the request has no UniqueId. Any
                // value the lookup does not provide becomes an empty string.
                if (data.UniqueId.IsEmpty())
                {
                    var resModel = customerEntityBLL.GetResClerkConsumerModel(new { CustomerId = data.CustomerId, ConsumerMainId = data.ConsumerMainId }.ToJson());
                    resData.Contact = resModel?.Contact ?? "";
                    resData.ClerkNickname = resModel?.ClerkNickname ?? "";
                    resData.CustomerClerkId = resModel?.CustomerClerkId ?? "";
                    resData.ClerkMobile = resModel?.ClerkMobile ?? "";
                }

                res.Data = resData;
                res.Code = 0;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        #endregion
    }
}
