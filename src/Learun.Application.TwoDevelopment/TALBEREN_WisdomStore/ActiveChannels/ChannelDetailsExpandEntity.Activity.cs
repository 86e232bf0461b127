
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动扩展表：活动服务按频道明细保存的参数
    /// </summary>
    public partial class ChannelDetailsExpandEntity
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActiveDataId { get; set; }
        /// <summary>
        /// 频道明细ID
        /// </summary>
        public string ChannelDetailId { get; set; }
        /// <summary>
        /// 参数ID
        /// </summary>
        public string ParamId { get; set; }
    }
}
