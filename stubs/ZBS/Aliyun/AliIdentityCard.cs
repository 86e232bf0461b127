// Stand-in for ZBS.Aliyun (the company's Aliyun OCR library): AliIdentityCard, the fields read from an identity card.
namespace ZBS.Aliyun.Entity
{
    /// <summary>
    /// 身份证识别结果
    /// </summary>
    public class AliIdentityCard
    {
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 身份证号
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 有效期截止（yyyyMMdd、yyyy-MM-dd 或 长期）
        /// </summary>
        public string UserCodeExpiration { get; set; }
    }
}
