// Stand-in for Learun.Util.Aliyun (the company's Aliyun OSS helper): AliOssStream, a stream to upload.
using System.IO;

namespace Learun.Util.Aliyun
{
    /// <summary>
    /// 上传的流
    /// </summary>
    public class AliOssStream
    {
        /// <summary>
        /// 文件内容
        /// </summary>
        public Stream stream { get; set; }
        /// <summary>
        /// 扩展名（如 .xls）
        /// </summary>
        public string ext { get; set; }
    }
}
