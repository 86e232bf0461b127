// Stand-in for the SF Express look-up (OrderPrintService): no courier is reached here; a look-up answers that the courier has no trace of the waybill yet.
namespace Learun.Util
{
    /// <summary>
    /// 快递查询
    /// </summary>
    public static class OrderPrintService
    {
        /// <summary>
        /// 顺丰快递轨迹查询
        /// </summary>
        /// <param name="expressNo">运单号</param>
        /// <param name="checkPhoneNo">手机号后四位</param>
        /// <returns>轨迹（JSON），无轨迹时为空</returns>
        public static string GetSFExpInfo(string expressNo, string checkPhoneNo)
        {
            return null;
        }
    }
}
