using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户角色（功能开关）
    /// </summary>
    [Table("TJ_WisdomStore_CustomerRole")]
    public partial class CustomerRoleEntity
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        [Key]
        public string CustomerRoleId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 角色渠道（如 WxPayMark、Four9ToThree9Mark）
        /// </summary>
        public string ChannelId { get; set; }
        /// <summary>
        /// 状态值
        /// </summary>
        public int? StatusMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CustomerRoleId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CustomerRoleId = keyValue;
        }
    }
}
