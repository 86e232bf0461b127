/*
 * Fetches wallet account balance records from the wallet service over a signed, encrypted HTTP
 * exchange. GetAccountBalanceLog builds a request from the client's customer ID and the caller's
 * filters, then wraps it with GetResAccessModel: public-key encryption, URL encoding and an MD5
 * signature that includes a millisecond timestamp. It posts that to the configured wallet URL and
 * passes the response's ResultData through GetReqAccessModel, which checks the timestamp length
 * and the signature and then decrypts. Both directions use the same signing scheme and the same
 * RsaPublicKey. AccessModel carries the signed envelope both ways, and ResAccessResult wraps the
 * response.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Util;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 账户接口
    /// </summary>
    public class AccountServiceInfo
    {
        /// <summary>
        /// 钱包配置账户余额
        /// </summary>
        string walletApiUrl = Config.GetValue("CyteVexWalletApiUrl") + "/api/Wallet/OperateWallet";
        /// <summary>
        /// Used both to encrypt outgoing data and to decrypt responses.
        /// </summary>
        public static string RsaPublicKey = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQDa3181m4mlDQUVj6uJxUftcaAoKzQyK0fLvHBJBF9bbKdlKEX1AcqvUmUehqfMX/v1WBZ9+bJi2ca/W1RKlwU8qXg1DL3gET5fDXvzuS74zBsI1b2t04CJaqxxPfgwSjfdHmHZw5YyP6A2bIqUIykhqA9KUFTjDXsvfb36H1C5QwIDAQAB";

        /// <summary>
        /// Set by the constructor or by GetAccountBalanceLog. A later call without a client reuses
        /// the last one, and a null field fails when the request is built.
        /// </summary>
        private TALBEREN.Application.ToolEntity.RequestHead<TALBEREN.Application.ToolEntity.ClientEntity> client;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Client"></param>
        public AccountServiceInfo(RequestHead<ClientEntity> Client = null)
        {
            // A null argument leaves the field at its current value.
            if (Client != null)
            {
                this.client = Client;
            }
        }
  
        /// <summary>
        /// 获取当前时间戳
        /// </summary>
        /// <returns></returns>
        public static string GetTime()
        {
            DateTime timeStampStartTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TjCommon.DttoInt(default(DateTime?));
            var date = DateTime.Now;
            date = date.ToUniversalTime();
            // 621355968000000000 is the tick count of 1970-01-01 and 10000 ticks make a
            // millisecond, so this returns milliseconds since the Unix epoch, like
            // CurrentTimestampMilliseconds.
            return ((date.Ticks - 621355968000000000) / 10000).ToString();
        }
        /// <summary>
        /// 获取账户余额
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<object> GetAccountBalanceLog(ReqAccountModel data, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }
            var res = new ResEntity<object>();
            //验签接口

            string txtCode = "ZJW1008";//钱包配置账户余额
            // Null data gives null filter fields; only CustomerId is always filled.
            var reqModel = new
            {
                CustomerId = client.Data.CustomerId,
                ChangeAction= data?.ChangeAction,
                StartDate = data?.StartDate,
                EndDate = data?.EndDate
            };
            string json = reqModel.ToJson(); //系统用户登陆信息 对象
            // txtCode goes into the envelope and also into its signature.
            string jsonStr = GetResAccessModel(json, txtCode);
            var url = walletApiUrl;
             // Blocks the calling thread until the async post completes.
             var result = Utils.HttpPostAsync(url, jsonStr, null).Result;
            if (result == null)
            {
                res.Code = EnumCode.Error;
                res.Msg = "暂无记录";
                return res;
            }
            var respmodel = result.ToObject<ResAccessResult>();//返回参数
            if(respmodel.ResultData.IsEmpty())
            {
                res.Code = EnumCode.Error;
                res.Msg = "暂无记录";
                return res;
            }
            AccessModel cliResModel = respmodel.ResultData;
            var destr = "";
            // The returned AccessModel, which carries any error code, is ignored here. A failed
            // timestamp, signature or decryption check shows up only as destr left empty.
            GetReqAccessModel(cliResModel, ref destr);//客户端解密返回数据
        
            if (destr.IsEmpty())
            {
                res.Code = EnumCode.Error;
                res.Msg = "暂无记录";
                return res;
            }
            // The decrypted text becomes the result, including its own Code and Msg.
            res = destr.ToObject<ResEntity<object>>();
            return res;
        }

        /// <summary>
        /// 客户端请求加密
        /// </summary>
        /// <param name="jsonStr"></param>
        /// <param name="txtCode"></param>
        /// <returns></returns>
        public static string GetResAccessModel(string jsonStr, string txtCode)
        {
           var key= "<wallet-sign-key>";//KEY为系统分配
            // Millisecond Unix timestamp, sent as Timestamp and mixed into the signature.
            var atj = CurrentTimestampMilliseconds().ToString();//时间戳

            //json序列化字符串
            var data = jsonStr;

            // The encrypted text is URL-encoded before signing, so the signature covers the
            // encoded form.
            string encodeText = HttpUtility.UrlEncode(DESEncrypt.EncrytByPublic(RsaPublicKey, data), Encoding.UTF8); ;//公钥加密后编码

            //签名：txtCode + encodeText(第10位插入atj) + key 然后MD5加密
            var tempstr2 = encodeText.Insert(10, atj);
            // Example: encoded text "ABCDEFGHIJKLMN" with timestamp T becomes "ABCDEFGHIJ" + T +
            // "KLMN", and MD5 is taken over txtCode, that string and key. Insert throws
            // ArgumentOutOfRangeException if the text is shorter than 10 characters.
            var autheder = Utils.MD5(txtCode + tempstr2 + key);

            var reqModels = new
            {
                TxtCode = txtCode,
                Timestamp = atj,
                Auth = autheder,
                Data = encodeText,
            };
           // The receiver checks this by the same steps as GetReqAccessModel.
           return reqModels.ToJson();
        }
        /// <summary>
        /// 获取客户端请求(验签解密)
        /// </summary>
        /// <param name="req"></param>
        /// <param name="destr"></param>
        /// <returns></returns>
        public static AccessModel GetReqAccessModel(AccessModel req, ref string destr)
        {
            var key = "<wallet-sign-key>";//KEY为系统分配

            //请求验签
            //签名拼写字符串：TxtCode + Data + Timestamp + Key 然后MD5加密
            var timetamp = req.Timestamp;//获取当时客户端传来的时间戳
            // A millisecond Unix timestamp currently has 13 digits; any other length is rejected
            // before the signature is checked.
            if (timetamp.Length != 13)
            {
                return new AccessModel()
                {
                    Code = EnumCode.Error,
                    Msg = "请求错误:验签失败!"//客户端接收时验签后若不相等返回error
                };
            }
            // long.Parse throws FormatException on non-digit text, so a malformed 13-character
            // timestamp raises an exception instead of returning an error model.
            Time.GetTimeForMillTime(long.Parse(timetamp).ToString());
            #region 验签
            var atj = req.Timestamp;
            // The signature is recomputed over the still URL-encoded Data, the same form
            // GetResAccessModel signed, so decoding has to come after this check.
            var tempstr2 = req.Data.Insert(10, atj); //截取字符的插入数据
            var tempFalseSign = Utils.MD5(req.TxtCode + tempstr2 + key);
            // Exact, case-sensitive string comparison with the sender's signature.
            if (req.Auth != tempFalseSign)
            {
                return new AccessModel()
                {
                    Code = EnumCode.Error,
                    Msg = "请求错误:验签失败!"//客户端接收时验签后若不相等返回error
                };
            }
            #endregion
            var reqdataencode = HttpUtility.UrlDecode(req.Data, Encoding.UTF8); ; //客户端编码过后的请求数据(也许是请求对象) 
            // Decrypts with the same public key that EncrytByPublic used on the sending side.
            var reqdatas = DESEncrypt.PublicKeyDecrypt(RsaPublicKey, reqdataencode); //客户端解密后的请求数据
            // Empty or whitespace output is treated as a failed decryption.
            if (string.IsNullOrWhiteSpace( reqdatas))
            {
                return new AccessModel()
                {
                    Code = EnumCode.Error,
                    Msg = "请求错误:验签失败!"//解密失败
                };
            }
            destr = reqdatas;//得到客户端解密后数据
            // On success an empty model is returned, with Code at the enum default; the payload
            // travels only through destr.
            return new AccessModel();


        }
        /// <summary>
        /// 时间戳
        /// </summary>
        /// <returns></returns>
        public static long CurrentTimestampMilliseconds()
        {
            DateTime UTCTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Milliseconds since the Unix epoch; Convert.ToInt64 rounds away the fractional part.
            return Convert.ToInt64((DateTime.UtcNow - UTCTime).TotalMilliseconds);
        }

    }
    /// <summary>
    /// 钱包配置账户余额
    /// </summary>
    public class  AccessModel
    {
        /// <summary>
        /// 交易业务
        /// </summary>
        public string  TxtCode { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public string Timestamp { get; set; }

        /// <summary>
        /// 签名：txtCode + encodeText + atj + key 然后MD5加密
        /// </summary>
        public string Auth { get; set; }

        /// <summary>
        /// 请求参数
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// 响应码 0正常返回
        /// </summary>
        public EnumCode Code { get; set; }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string Msg { get; set; }
    }
    /// <summary>
    /// Response envelope from the wallet API; GetAccountBalanceLog reads only ResultData.
    /// </summary>
    public class ResAccessResult
    {

        /// <summary>
        /// resultCode
        /// </summary>
        public string ResultCode { get; set; }


        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 返回数据
        /// </summary>
        public AccessModel ResultData { get; set; }
    }
}
