using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户端账号
    /// </summary>
    [Table("TJ_WisdomStore_CustomerMain")]
    public class CustomerMainEntity
    {
        #region 实体成员
        /// <summary>
        /// 门店账号ID
        /// </summary>
        [Key]
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// 所属客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 所属客户编码
        /// </summary>
        public string CustomerEnCode { get; set; }
        /// <summary>
        /// 门店账号编码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginName { get; set; }
        /// <summary>
        /// 登录密码：MD5(DES(明文, PassKey) 小写) 小写
        /// </summary>
        public string LoginPassword { get; set; }
        /// <summary>
        /// 管理员密码：与登录密码同样加密
        /// </summary>
        public string ManaPassword { get; set; }
        /// <summary>
        /// 密码密钥
        /// </summary>
        public string PassKey { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 微信号
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// 门店数据设置
        /// </summary>
        public string Attributes { get; set; }
        /// <summary>
        /// 是否展示克重
        /// </summary>
        public int? ShowGoldWeightMark { get; set; }
        /// <summary>
        /// 有效标志（1有效 0禁用）
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 修改人ID
        /// </summary>
        public string ModifyUserId { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUserName { get; set; }
        #endregion
    }
}
