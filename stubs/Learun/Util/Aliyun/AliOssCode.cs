// Stand-in for Learun.Util.Aliyun (the company's Aliyun OSS helper): AliOssCode. Storage is an outside service; this
// stand-in keeps the objects in the local folder named by the appSetting OssLocalFolder (relative to the site folder)
// and answers the file's file:// address as the url.
using System;
using System.IO;

namespace Learun.Util.Aliyun
{
    /// <summary>
    /// 对象存储
    /// </summary>
    public partial class AliOssCode
    {
        /// <summary>
        /// 上传文件流：folder/fileName + ext
        /// </summary>
        /// <param name="ossStream">文件流与扩展名</param>
        /// <param name="folder">目录</param>
        /// <param name="fileName">文件名（不含扩展名）</param>
        public static AliOssResult PutObject(AliOssStream ossStream, string folder, string fileName)
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Config.GetValue("OssLocalFolder") ?? "App_Data/Oss");
            string key = (folder ?? "").Trim('/') + "/" + fileName + ossStream.ext;
            string file = Path.GetFullPath(Path.Combine(root, key));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var target = File.Create(file))
            {
                ossStream.stream.CopyTo(target);
            }
            return new AliOssResult { error = 0, url = new Uri(file).AbsoluteUri, message = "上传成功" };
        }
    }
}
