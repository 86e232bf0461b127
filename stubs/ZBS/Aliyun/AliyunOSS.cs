// Stand-in for ZBS.Aliyun.AliyunOSS (Aliyun OSS upload): the object is copied into the local folder named by the appSetting
// OssLocalFolder (relative to the site folder), under its bucket and key.
using Learun.Util;
using System;
using System.IO;

namespace ZBS.Aliyun
{
    /// <summary>
    /// 阿里云 OSS
    /// </summary>
    public static class AliyunOSS
    {
        /// <summary>
        /// 上传本地文件
        /// </summary>
        public static void PutObject(string bucketName, string key, string filePath)
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Config.GetValue("OssLocalFolder") ?? "App_Data/Oss");
            string target = Path.Combine(root, bucketName ?? "", key.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(filePath, target, true);
        }
    }
}
