
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 推广注册分享
    /// </summary>
    public partial class ResExtensionReg
    {
        /// <summary>
        /// 分享文件ID
        /// </summary>
        public string APPShareFileId { get; set; }
        /// <summary>
        /// 注册链接
        /// </summary>
        public string RegUrl { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 分享图标
        /// </summary>
        public string ShareLogo { get; set; }
        /// <summary>
        /// 文件地址
        /// </summary>
        public string FileUrl { get; set; }
        /// <summary>
        /// 水印位置
        /// </summary>
        public FileParameter FileParameter { get; set; }
    }
}
