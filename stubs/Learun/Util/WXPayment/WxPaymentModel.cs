// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): WxPaymentModel, the notice that WeChat Pay posts.
// The service reads it from the request message as XML (WCF's JSON reader presents a JSON body as <root>...</root>).
using System.Xml.Serialization;

namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 支付通知报文
    /// </summary>
    [XmlRoot("root")]
    public class WxPaymentModel
    {
        public string id { get; set; }
        public string create_time { get; set; }
        public string event_type { get; set; }
        public string resource_type { get; set; }
        public string summary { get; set; }
        public WxPaymentResource resource { get; set; }
    }

    /// <summary>
    /// 通知数据（密文）
    /// </summary>
    public class WxPaymentResource
    {
        public string algorithm { get; set; }
        public string original_type { get; set; }
        public string ciphertext { get; set; }
        public string associated_data { get; set; }
        public string nonce { get; set; }
    }
}
