// Stand-in for Learun.Util.WXPayment (Learun's WeChat Pay v3 models): QueryRefundOutput.
namespace Learun.Util.WXPayment
{
    /// <summary>
    /// 查询退款结果
    /// </summary>
    public class QueryRefundOutput : WxPayRefundOutput
    {
    }
}
