// Stand-in for Learun.Util.Aliyun (the company's Aliyun OSS helper): AliOssResult, the answer of an upload.
namespace Learun.Util.Aliyun
{
    /// <summary>
    /// 上传结果
    /// </summary>
    public class AliOssResult
    {
        /// <summary>
        /// 0 成功，1 失败
        /// </summary>
        public int error { get; set; }
        /// <summary>
        /// 文件地址
        /// </summary>
        public string url { get; set; }
        /// <summary>
        /// 信息
        /// </summary>
        public string message { get; set; }
    }
}
