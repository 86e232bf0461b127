using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户账号
    /// </summary>
    [Table("TJ_WisdomStore_ClientCustomerMain")]
    public partial class ClientCustomerMainEntity
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        [Key]
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 所属机构管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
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
        /// <summary>
        /// 修改人ID
        /// </summary>
        public string ModifyUserId { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUserName { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 新版金价设置标识（1 已设置）
        /// </summary>
        public int? ShopGoldPriceV2SetMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CustomerId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.EnabledMark = this.EnabledMark ?? 1;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CustomerId = keyValue;
        }
    }
}
