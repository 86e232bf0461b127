// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common API service reference): the result envelopes of its operations.
using Learun.Util;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 接口返回结果
    /// </summary>
    public class WcfResultEntityOf<T>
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
