// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): the result envelopes of its operations.
using Learun.Util;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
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

    /// <summary>
    /// 推荐商品列表结果
    /// </summary>
    public class WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua : WcfResultEntityOf<ResWinProductList[]>
    {
    }

    /// <summary>
    /// 帮助中心列表结果
    /// </summary>
    public class WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua : WcfResultEntityOf<ResWinHomeNewsList[]>
    {
    }
}
