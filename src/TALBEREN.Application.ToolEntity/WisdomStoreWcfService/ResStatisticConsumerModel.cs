
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 会员统计
    /// </summary>
    public partial class ResStatisticConsumerModel
    {
        /// <summary>
        /// 会员总数
        /// </summary>
        public int ConsumerCount { get; set; }
        /// <summary>
        /// 今日新增会员数
        /// </summary>
        public int TodayConsumerCount { get; set; }
        /// <summary>
        /// 标签数
        /// </summary>
        public int TagCount { get; set; }
        /// <summary>
        /// 无标签会员数
        /// </summary>
        public int NoTagConsumerCount { get; set; }
    }
}
