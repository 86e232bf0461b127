// Stand-in for WeChat Pay's own records (WeChatThirdPartyService.WXPayment): the refunds that the stand-in keeps in
// the program's SQLite database.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WeChatThirdPartyService.WXPayment
{
    /// <summary>
    /// 微信支付退款（替身的记录）
    /// </summary>
    [Table("WxPay_StandIn_Refund")]
    public class WxPayStandInRefundEntity
    {
        [Key]
        public string out_refund_no { get; set; }
        public string refund_id { get; set; }
        public string mchid { get; set; }
        public string out_trade_no { get; set; }
        public string reason { get; set; }
        public int refund { get; set; }
        public int total { get; set; }
        public string status { get; set; }
        public string create_time { get; set; }
    }
}
