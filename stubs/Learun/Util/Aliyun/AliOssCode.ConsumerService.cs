// Stand-in for Learun.Util.Aliyun (the company's Aliyun OSS helper): AliOssCode. Storage is an outside service; this
// stand-in keeps the objects in the local folder named by the appSetting OssLocalFolder (relative to the site folder).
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
        /// 上传本地文件到 key
        /// </summary>
        /// <param name="filePath">本地文件</param>
        /// <param name="key">对象键（目录/文件名）</param>
        public static string PutObject(string filePath, string key)
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Config.GetValue("OssLocalFolder") ?? "App_Data/Oss");
            string file = Path.GetFullPath(Path.Combine(root, key.Trim('/')));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.Copy(filePath, file, true);
            return new Uri(file).AbsoluteUri;
        }
    }
}
