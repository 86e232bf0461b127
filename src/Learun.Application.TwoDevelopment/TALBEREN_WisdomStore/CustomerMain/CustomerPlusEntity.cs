namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户的钻石会员资料
    /// </summary>
    public class CustomerPlusEntity
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 是否授权普通会员购买 1=是，2=否
        /// </summary>
        public int? PlusMark { get; set; }
        /// <summary>
        /// 证书组ID
        /// </summary>
        public string PlusCertificateId { get; set; }
        /// <summary>
        /// 商城标志
        /// </summary>
        public string PlusMallLogo { get; set; }
    }
}
