// Stand-in for ZBS.Aliyun (the company's Aliyun OCR library): AliCompanyLicense, the fields read from a business licence.
namespace ZBS.Aliyun.Entity
{
    /// <summary>
    /// 营业执照识别结果
    /// </summary>
    public class AliCompanyLicense
    {
        /// <summary>
        /// 统一社会信用代码
        /// </summary>
        public string CompanyNo { get; set; }
        /// <summary>
        /// 企业名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 法人
        /// </summary>
        public string LegalPerson { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string CompnayAddress { get; set; }
        /// <summary>
        /// 企业类型
        /// </summary>
        public string CompnayCategory { get; set; }
        /// <summary>
        /// 经营范围
        /// </summary>
        public string CompnayBusinessScope { get; set; }
        /// <summary>
        /// 成立日期
        /// </summary>
        public string CompnayCreateDate { get; set; }
    }
}
