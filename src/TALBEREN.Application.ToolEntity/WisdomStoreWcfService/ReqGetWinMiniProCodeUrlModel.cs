namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 小程序码参数
    /// </summary>
    public partial class ReqGetWinMiniProCodeUrlModel
    {
        /// <summary>
        /// 功能分类（如 P_04_1）
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 场景参数
        /// </summary>
        public string SceneParam { get; set; }

        /// <summary>
        /// 小程序页面
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 小程序码场景值
        /// </summary>
        public string Scene { get; set; }
    }
}
