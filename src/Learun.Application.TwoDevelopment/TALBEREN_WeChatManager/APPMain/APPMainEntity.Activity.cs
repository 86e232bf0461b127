namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 小程序应用：名称（活动领奖地址的门店名）
    /// </summary>
    public partial class APPMainEntity
    {
        /// <summary>
        /// 小程序名称
        /// </summary>
        public string NickName { get; set; }
    }
}
