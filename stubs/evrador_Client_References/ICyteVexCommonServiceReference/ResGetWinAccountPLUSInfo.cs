// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference): ResGetWinAccountPLUSInfo, its account contract.
namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 账户信息（plus）
    /// </summary>
    public partial class ResGetWinAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string Encode { get; set; }

        /// <summary>
        /// 客户编号（同 Encode）
        /// </summary>
        public string EnCode
        {
            get { return Encode; }
            set { Encode = value; }
        }

        /// <summary>
        /// 在线标识
        /// </summary>
        public string OnlineMark { get; set; }

        /// <summary>
        /// 执照审核标识
        /// </summary>
        public int? LicenseCheckMark { get; set; }

        /// <summary>
        /// 试用标识
        /// </summary>
        public int? PlusTestMark { get; set; }

        /// <summary>
        /// plus 标识
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 批发 plus 显示金重标识
        /// </summary>
        public int PFPlusShowGoldWeightMark { get; set; }

        /// <summary>
        /// 新版金价设置标识
        /// </summary>
        public int? ShopGoldPriceV2SetMark { get; set; }

        /// <summary>
        /// 企业版商城标志图
        /// </summary>
        public string PlusMallLogo { get; set; }
    }
}
