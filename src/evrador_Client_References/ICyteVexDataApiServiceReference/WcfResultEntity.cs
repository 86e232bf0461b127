// Stand-in for evrador_Client_References.ICyteVexDataApiServiceReference (the ERP data API's WCF service reference):
// its result wrappers, as the service reference generated them.
using Learun.Util;
using ResWinClassificationList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinClassificationList;
using ResWinIndexCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinIndexCategoryData;

namespace evrador_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 接口返回结果
    /// </summary>
    public class WcfResultEntity<T>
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
        /// 返回数据
        /// </summary>
        public T Data { get; set; }
        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 同一 ERP 接口在另一服务引用下的回答，换成本引用的结果类型
        /// </summary>
        public static TResult From<TResult>(zbs_Client_References.ICyteVexDataApiServiceReference.WcfResultEntityOf<T> answer) where TResult : WcfResultEntity<T>, new()
        {
            return new TResult { Code = answer.Code, Msg = answer.Msg, Data = answer.Data, RecordCount = answer.RecordCount };
        }
    }

    /// <summary>
    /// 首页品类结果
    /// </summary>
    public class WcfResultEntityOfArrayOfResWinIndexCategoryDataYSshX9Ua : WcfResultEntity<ResWinIndexCategoryData[]>
    {
    }

    /// <summary>
    /// 金特色品类结果
    /// </summary>
    public class WcfResultEntityOfArrayOfResWinClassificationListYSshX9Ua : WcfResultEntity<ResWinClassificationList[]>
    {
    }
}
