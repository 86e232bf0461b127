// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): WxPayResourceDecryptModel, a paid order's data.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 支付通知解密后的订单数据
    /// </summary>
    public class WxPayResourceDecryptModel
    {
        public string appid { get; set; }
        public string mchid { get; set; }
        public string out_trade_no { get; set; }
        public string transaction_id { get; set; }
        public string trade_type { get; set; }
        public string trade_state { get; set; }
        public string trade_state_desc { get; set; }
        public string bank_type { get; set; }
        public string success_time { get; set; }
        public WxPayPayer payer { get; set; }
        public WxPayAmount amount { get; set; }
        public WxPaySceneInfo scene_info { get; set; }
    }

    /// <summary>
    /// 支付者
    /// </summary>
    public class WxPayPayer
    {
        public string openid { get; set; }
    }

    /// <summary>
    /// 订单金额（分）
    /// </summary>
    public class WxPayAmount
    {
        public int total { get; set; }
        public int payer_total { get; set; }
        public string currency { get; set; }
    }

    /// <summary>
    /// 场景信息
    /// </summary>
    public class WxPaySceneInfo
    {
        public string device_id { get; set; }
    }
}
