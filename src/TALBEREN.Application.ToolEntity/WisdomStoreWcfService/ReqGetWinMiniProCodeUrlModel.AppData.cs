namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqGetWinMiniProCodeUrlModel
    {
        /// <summary>
        /// 小程序码场景值
        /// </summary>
        public string Scene { get; set; }
    }
}
