// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): WxPayNotifyModel, the answer to a notice.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 通知应答
    /// </summary>
    public class WxPayNotifyModel
    {
        public string code { get; set; }
        public string message { get; set; }
    }
}
