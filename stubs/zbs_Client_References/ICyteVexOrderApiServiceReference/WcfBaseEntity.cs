// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 基础请求
    /// </summary>
    public partial class WcfBaseEntity
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId { get; set; }
    }
}
