// Stand-in for WeChat Pay's own records (WeChatThirdPartyService.WXPayment): the orders that the stand-in keeps in
// the program's SQLite database. A new order is NOTPAY; only a test's own SQL marks it paid (trade_state SUCCESS).
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WeChatThirdPartyService.WXPayment
{
    /// <summary>
    /// 微信支付订单（替身的记录）
    /// </summary>
    [Table("WxPay_StandIn_Order")]
    public class WxPayStandInOrderEntity
    {
        [Key]
        public string out_trade_no { get; set; }
        public string mchid { get; set; }
        public string appid { get; set; }
        public string openid { get; set; }
        public string description { get; set; }
        public int total { get; set; }
        public string prepay_id { get; set; }
        public string transaction_id { get; set; }
        public string trade_state { get; set; }
        public string trade_state_desc { get; set; }
        public string success_time { get; set; }
        public string time_expire { get; set; }
    }
}
