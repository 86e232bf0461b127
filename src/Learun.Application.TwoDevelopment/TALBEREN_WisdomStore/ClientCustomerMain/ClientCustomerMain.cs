using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户（企业账号）
    /// </summary>
    [Table("TJ_WisdomStore_ClientCustomerMain")]
    public class ClientCustomerMain
    {
        #region 实体成员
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
        /// 登录账号
        /// </summary>
        public string LoginName { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 应用标识（1开通小程序）
        /// </summary>
        public int? AppMark { get; set; }
        /// <summary>
        /// 省
        /// </summary>
        public string Province { get; set; }
        /// <summary>
        /// 市
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// 区
        /// </summary>
        public string County { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 售价方案ID
        /// </summary>
        public string ShopGoldPriceV2SetId { get; set; }
        /// <summary>
        /// 已设售价方案（1是）
        /// </summary>
        public int? ShopGoldPriceV2SetMark { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        #endregion
    }
}
