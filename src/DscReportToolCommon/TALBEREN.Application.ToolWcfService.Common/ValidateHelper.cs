/*
 * Builds and checks the MD5 request signatures used by the WCF services and sends JSON POST
 * requests. GenerateSign and GenerateCusSign join the parameter values with a separator and add a
 * configured key. They then hash the result with MD5 and UTF-8 into lowercase hex. The Validate
 * methods recompute and compare case-insensitively.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public class ValidateHelper
    {

        /// <summary>
        /// Produces a readable form of the signed text for error messages, with the key replaced by
        /// a marker. The marker comes after the fifth value, while GenerateSign places the key
        /// before it.
        /// </summary>
        public static string SignString(string[] paramMain, string[] param = null, string flag = "|")
        {

            StringBuilder stringBuilder = new StringBuilder();
            // Needs at least five entries in paramMain, or indexing throws.
            stringBuilder.Append(paramMain[0] + flag + paramMain[1] + flag + paramMain[2] + flag + paramMain[3] + flag + paramMain[4] + flag + "****key****");
            if (param != null)
            {
                foreach (var item in param)
                {
                    stringBuilder.AppendFormat(flag + "{0}", item.Trim());
                }
            }
            return stringBuilder.ToString().Trim();
        }


        public static bool ValidateCusSign(string sign, string[] paramMain, string[] param = null)
        {
            // Uses an empty separator, so the values are concatenated directly before "Key=".
            if (GenerateCusSign(paramMain, param, "").ToUpper() == sign.ToUpper())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 验证签名
        /// </summary>
        /// <returns></returns>
        public static bool ValidateSign(string sign, string[] paramMain, string[] param = null, string ThirdApiKey = null)
        {
            // The caller's sign is uppercased here, so a null sign throws.
            if (GenerateSign(paramMain, param, ThirdApiKey, "|").ToUpper() == sign.ToUpper())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The array order userId, device, time, verId, onlineMark matches the slot order
        /// GenerateSign expects.
        /// </summary>
        public static string GetOutSign(int time = 0, int device = 6, string userId = "0", string verId = "1", string onlineMark = "0")
        {
            return GenerateSign(new string[] { userId, device.ToString(), time.ToString(), verId, onlineMark });
        }

        /// <summary>
        /// 生成签名
        /// </summary>
        /// <param name="paramMain">接收的参数</param>
        /// <param name="param">接收的参数</param>
        /// <param name="ThirdApiKey">第三方秘钥</param>
        /// <returns></returns>
        public static string GenerateSign(string[] paramMain, string[] param = null, string ThirdApiKey = null, string flag = "|")
        {
            StringBuilder sb = new StringBuilder();

            var key = Learun.Util.Config.GetValue("Key20220225");

            // Only whether ThirdApiKey is null matters here; its value is not appended.
            if (ThirdApiKey == null)
            {
                // With values u, 6, 100, 1, 0 the hashed text is "u|6|100|1|<key>|0", with the key
                // in the fifth slot.
                sb.Append($"{ paramMain[0] }{flag }{ paramMain[1] }{flag }{ paramMain[2] }{flag }{ paramMain[3] }{flag }{ key }{flag }{paramMain[4]}");
            }
            else
            {
                // In this branch only the first three values are joined, and no configured key is
                // added.
                sb.Append(paramMain[0] + flag + paramMain[1] + flag + paramMain[2]);
            }

            if (param != null)
            {
                foreach (string item in param)
                {
                    // Extra values are trimmed and added after the main part, each with its own
                    // separator.
                    sb.AppendFormat(flag + "{0}", item.ToString().Trim());
                }
            }

            return MD5(sb.ToString().Trim());
        }

        //自定义签名方法
        public static string GenerateCusSign(string[] paramMain, string[] param = null, string flag = "")
        {
            StringBuilder sb = new StringBuilder();
            var key = Learun.Util.Config.GetValue("ThridKey20210917");
            sb.Append($"{ paramMain[0] }{flag }{ paramMain[1] }{flag }{ paramMain[2] }{flag }{ paramMain[3] }{flag }Key={ key }");

            if (param != null)
            {
                foreach (string item in param)
                {
                    sb.AppendFormat(flag + "{0}", item.ToString().Trim());
                }
            }

            // The whole text is uppercased before hashing, unlike GenerateSign.
            return MD5(sb.ToString().Trim().ToUpper());
        }

        public static string MD5(string input, Encoding encoding = null)
        {
            if (encoding == null)
                return MD5Encrypt(input, Encoding.UTF8);
            else
                return MD5Encrypt(input, encoding);
        }

        private static string MD5Encrypt(string input, Encoding encode)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider MD5CSP = new
                    System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] bytes = MD5CSP.ComputeHash(encode.GetBytes(input));
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < bytes.Length; i++)
                sb.Append(bytes[i].ToString("x").PadLeft(2, '0'));
            return sb.ToString();
        }

        /// <summary>
        /// The timeout is in milliseconds, so the default 10000 is ten seconds.
        /// </summary>
        public static string HttpPost(string url, string param, int timeout = 10000)
        {

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Accept = "*/*";
            request.Timeout = timeout;
            // Redirect responses are returned as they are and are not followed.
            request.AllowAutoRedirect = false;

            WebResponse response = null;
            string responseStr = null;


            try
            {
                StreamWriter requestWriter = new StreamWriter(request.GetRequestStream());
                requestWriter.Write(param);
                requestWriter.Flush();
                requestWriter.Close();

                response = request.GetResponse();
                if (response != null)
                {
                    StreamReader requestReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    // The response body is always decoded as UTF-8, whatever charset the server
                    // declares.
                    responseStr = requestReader.ReadToEnd();
                    requestReader.Close();
                }
            }
            catch (Exception)
            {
                // Errors are rethrown to the caller unchanged, and the finally block only clears
                // the locals.
                throw;
            }
            finally
            {
                request = null;
                response = null;
            }
            return responseStr;
        }
    }
}
