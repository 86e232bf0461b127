
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问实绩统计
    /// </summary>
    public partial class ResClerkStatisticalModel
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 订单类型 1=邮寄单 2=自取单
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// 待确认订单数
        /// </summary>
        public int? ConfirmOrderCnt { get; set; }
        /// <summary>
        /// 累计订单数
        /// </summary>
        public int? CumulativeOrdersCnt { get; set; }
        /// <summary>
        /// 累计成交顾客数
        /// </summary>
        public int? CumulativeConsumersCnt { get; set; }
        /// <summary>
        /// 累计订单金额
        /// </summary>
        public decimal? CumulativeOrderAmount { get; set; }
        /// <summary>
        /// 邮寄单数
        /// </summary>
        public int MailOrderCnt { get; set; }
        /// <summary>
        /// 自取单数
        /// </summary>
        public int SelfPickupOrderCnt { get; set; }
    }
}
