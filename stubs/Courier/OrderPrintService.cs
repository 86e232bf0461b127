// Stand-in for OrderPrintService (SF Express route look-up): answers that the courier has no route for the waybill.
namespace Learun.Util.Common
{
    /// <summary>
    /// 快递查询
    /// </summary>
    public static class OrderPrintService
    {
        /// <summary>
        /// 顺丰路由查询（返回接口 JSON；此处无路由数据）
        /// </summary>
        public static string GetSFExpInfo(string expressNo, string phoneTail)
        {
            return "{\"success\":true,\"msgData\":{\"routeResps\":[]}}";
        }
    }
}
