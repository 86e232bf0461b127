// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using Learun.Util;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ERP 订单接口的返回
    /// </summary>
    public class OrderApiResult<T>
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public EnumCode Code { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string Msg { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public T Data { get; set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int RecordCount { get; set; }
    }
}
