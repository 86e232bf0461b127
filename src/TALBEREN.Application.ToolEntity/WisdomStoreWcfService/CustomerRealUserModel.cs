using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 企业实名认证资料
    /// </summary>
    public class CustomerRealUserModel
    {
        /// <summary>
        /// 认证ID
        /// </summary>
        public string RealUserId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 营业执照图片
        /// </summary>
        public string CompanyLicensePictures { get; set; }

        /// <summary>
        /// 企业名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 统一社会信用代码
        /// </summary>
        public string CompanyNo { get; set; }

        /// <summary>
        /// 企业地址
        /// </summary>
        public string CompnayAddress { get; set; }

        /// <summary>
        /// 经营范围
        /// </summary>
        public string CompnayBusinessScope { get; set; }

        /// <summary>
        /// 企业类型
        /// </summary>
        public string CompnayCategory { get; set; }

        /// <summary>
        /// 成立日期
        /// </summary>
        public DateTime? CompnayCreateDate { get; set; }

        /// <summary>
        /// 法人
        /// </summary>
        public string CompnayLegalPerson { get; set; }

        /// <summary>
        /// 识别的法人
        /// </summary>
        public string ExpandA { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string ExpandTags { get; set; }

        /// <summary>
        /// 审核说明
        /// </summary>
        public string LicenseCheckErrorRemark { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        public string UserCode { get; set; }

        /// <summary>
        /// 身份证人像面
        /// </summary>
        public string UserCodeAPictures { get; set; }

        /// <summary>
        /// 身份证国徽面
        /// </summary>
        public string UserCodeBPictures { get; set; }

        /// <summary>
        /// 身份证有效期
        /// </summary>
        public DateTime? UserCodeExpiration { get; set; }

        /// <summary>
        /// 实名
        /// </summary>
        public string UserRealName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
