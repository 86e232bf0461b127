using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace TALBEREN.Application.ToolEntity
{
    public static partial class Utils
    {
        /// <summary>
        /// MD5（UTF-8，大写十六进制）
        /// </summary>
        public static string MD5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")).Select(b => b.ToString("X2")));
            }
        }

        /// <summary>
        /// POST JSON，返回应答内容
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="json">JSON 内容</param>
        /// <param name="headers">请求头</param>
        public static Task<string> HttpPostAsync(string url, string json, Dictionary<string, string> headers)
        {
            return Task.Run(() =>
            {
                WebRequest request = WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        request.Headers[header.Key] = header.Value;
                    }
                }
                byte[] body = Encoding.UTF8.GetBytes(json ?? "");
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            });
        }
    }
}
