// Stand-in for zbs_Client_References.IZhaoJinCommonServiceReference (the ERP's common service reference):
// ResGetWinAccountPLUSInfo, the member that ConsumerService reads.
namespace zbs_Client_References.IZhaoJinCommonServiceReference
{
    public partial class ResGetWinAccountPLUSInfo
    {
        /// <summary>
        /// 商城标志
        /// </summary>
        public string PlusMallLogo { get; set; }
    }
}
