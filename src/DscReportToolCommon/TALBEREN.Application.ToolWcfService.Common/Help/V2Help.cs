/*
 * Checks the global parameters of a request body and returns a TokenCheck with a code and a
 * message. It rejects a null body and user ids longer than 50 characters, and it fills in AppId
 * from Device when AppId is empty. When the InteIsSign switch is on, it can also enforce a time
 * window and then verify an MD5 signature through ValidateHelper. Any exception becomes a
 * GLOBALEXCEPTION result, not a thrown error.
 */
using System;

using TALBEREN.Application.ToolEntity;

using System.Runtime;
using Learun.Util;
using Learun.Cache.Factory;
using Learun.Cache.Base;
using Learun.Loger;

namespace TALBEREN.Application.ToolWcfService.Common.Help
{
    public class VerificationV2
    {
        /// <summary>
        /// Returns at the first failing check. The success code set at the start is kept only if
        /// every enabled check passes.
        /// </summary>
        public TokenCheck<StoreBaseEntity> Verification(StoreBaseEntity data)
        {
            TokenCheck<StoreBaseEntity> rtObj = new TokenCheck<StoreBaseEntity>();
            rtObj.Code = EnumCode.SUCCESS;
            rtObj.Msg = "请求成功。";
            //重构新增验证
            try
            {
                if (data == null)
                {
                    rtObj.Code = EnumCode.FAIL;
                    rtObj.Msg = "全局请求参数不能为空。";
                    return rtObj;
                }
                if (data.UserId != null && data.UserId.Length > 50)
                {
                    rtObj.Code = EnumCode.FAIL;
                    rtObj.Msg = "用户Id不能大于50个字符。";
                    return rtObj;
                }

                // Writes back into the caller's object, so the caller sees the defaulted AppId
                // after this call.
                if (data.Device == "21" && Extensions.IsEmpty(data.AppId))
                {
                    data.AppId = "22";
                }
                if (data.Device == "22" && Extensions.IsEmpty(data.AppId))
                {
                    data.AppId = "23";
                }

                bool cValidate = Config.GetValue("IsValidate").ToBool(); //开启验证

                // With the switch off, the time and signature checks below are skipped entirely.
                if (!InteIsSign)  //验证开关
                {
                    return rtObj;
                }

                // Both the field read at construction and the current config value must be true
                // for the time check to run.
                if (IsCheckTime && Config.GetValue("IsCheckTime") == "true")
                {
                    string strCheckTime = Config.GetValue("CheckTime"); //默认十秒
                    int checkTime = 0;
                    // A missing or non-numeric CheckTime falls back to 10.
                    if (!int.TryParse(strCheckTime, out checkTime))
                    {
                        checkTime = 10;
                    }
                    // With checkTime 10, a gap of 12 between TjCommon.Gettime's value and the
                    // request Time is rejected, and a gap of 10 passes.
                    if (Math.Abs(TjCommon.Gettime("0", 6) - data.Time.ToInt()) > checkTime)
                    {
                        rtObj.Code = EnumCode.INVALIDTIMEDIFFERENCE;
                        rtObj.Msg = "验证超时。";
                        return rtObj;
                    }
                }

                // The order of these five values must match ValidateHelper.GenerateSign. Empty or
                // whitespace UserId, VerId and OnlineMark become "".
                string[] pms = new string[5];
                pms[0] = (!string.IsNullOrWhiteSpace(data?.UserId)) ? data?.UserId : "";
                pms[1] = data?.Device?.ToString();
                pms[2] = data?.Time.ToString();
                pms[3] = (!string.IsNullOrWhiteSpace(data?.VerId)) ? data?.VerId : "";
                pms[4] = (!string.IsNullOrWhiteSpace(data?.OnlineMark)) ? data?.OnlineMark?.ToString() : "";
                if (!ValidateHelper.ValidateSign(data?.Sign, pms))
                {
                    rtObj.Code = EnumCode.GLOBALINVALIDSIGN;
                    // The appended text is built by SignString, which masks the key and puts its
                    // marker after the fifth value.
                    rtObj.Msg = "签名不正确。" + ValidateHelper.SignString(pms);
                    return rtObj;
                }
            }
            catch (Exception ex)
            {
                // The exception message is returned to the caller in Msg.
                rtObj.Code = EnumCode.GLOBALEXCEPTION;
                rtObj.Msg = "服务端运行错误。" + ex.Message;
            }
            return rtObj;
        }




        private string AppSecret = Config.GetValue("AppSecret");
        private IStackCache redisCache = CacheFactory.StackCaChe();
        Log _logger = LogFactory.GetLogger("Inte");

        //是否签名验证
        private bool InteIsSign = Config.GetValue("InteIsSign").ToBool();
        private decimal InteSignExpireTime = Config.GetValue("InteSignExpireTime").ToDecimal();


        /// <summary>
        /// Combined with a fresh read of the same setting inside Verification.
        /// </summary>
        private bool IsCheckTime = Config.GetValue("IsCheckTime").ToBool();
    }
}
