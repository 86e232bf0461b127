namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 生成二维码
    /// </summary>
    public class ReqGetQrCode
    {
        /// <summary>
        /// 二维码内容（链接）
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 每个模块的像素数
        /// </summary>
        public int Pixel { get; set; }
    }
}
