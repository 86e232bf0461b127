// Stand-in for ZBS.Aliyun (the company's Aliyun OCR library): AliyunVerify. No picture leaves the machine: the text
// that the OCR service would read from a picture is taken from a file beside it (<picture>.json, the recognition
// result as Json); a picture without one reads as empty.
using Newtonsoft.Json;
using System;
using System.IO;
using System.Web.Hosting;
using ZBS.Aliyun.Entity;

namespace ZBS.Aliyun.Aliyun
{
    /// <summary>
    /// 阿里云证照识别
    /// </summary>
    public static class AliyunVerify
    {
        /// <summary>
        /// 识别营业执照
        /// </summary>
        /// <param name="pictureUrl">图片地址（本地路径或 ~/ 路径）</param>
        public static AliCompanyLicense RecognizeBusinessLicense(string pictureUrl)
        {
            return Read<AliCompanyLicense>(pictureUrl);
        }

        /// <summary>
        /// 识别身份证
        /// </summary>
        /// <param name="pictureUrl">图片地址（本地路径或 ~/ 路径）</param>
        /// <param name="side">face 人像面，back 国徽面</param>
        public static AliIdentityCard IdentityCard(string pictureUrl, string side)
        {
            return Read<AliIdentityCard>(pictureUrl);
        }

        private static T Read<T>(string pictureUrl) where T : new()
        {
            if (string.IsNullOrEmpty(pictureUrl))
            {
                return new T();
            }
            string path = pictureUrl.StartsWith("~") && HostingEnvironment.IsHosted ? HostingEnvironment.MapPath(pictureUrl) : pictureUrl;
            string result = path + ".json";
            if (!File.Exists(result))
            {
                return new T();
            }
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(result)) ?? new T();
        }
    }
}
