using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 机构管理员账号
    /// </summary>
    [Table("TJ_WisdomStore_CustomerAdminMain")]
    public partial class CustomerAdminMainEntity
    {
        /// <summary>
        /// 管理员ID
        /// </summary>
        [Key]
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 管理员所属客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string LoginName { get; set; }
        /// <summary>
        /// 登录密码（DES 加密）
        /// </summary>
        public string LoginPassword { get; set; }
        /// <summary>
        /// 密码密钥
        /// </summary>
        public string PassKey { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CustomerAdminMainId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.DeleteMark = this.DeleteMark ?? 0;
            this.EnabledMark = this.EnabledMark ?? 1;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CustomerAdminMainId = keyValue;
            this.ModifyDate = DateTime.Now;
        }
    }
}
