using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店专属顾问
    /// </summary>
    [Table("TJ_WisdomStore_CustomerClerk")]
    public partial class ClientCustomerClerkEntity
    {
        /// <summary>
        /// 顾问ID
        /// </summary>
        [Key]
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾问微信唯一标识
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// 顾问关联码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string HeadImgUrl { get; set; }
        /// <summary>
        /// 权限属性（如 ShowConsumerPhoneMark）
        /// </summary>
        public string Attributes { get; set; }
        /// <summary>
        /// 置顶标志
        /// </summary>
        public int? TopMark { get; set; }
        /// <summary>
        /// 置顶时间
        /// </summary>
        public DateTime? TopDate { get; set; }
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
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CustomerClerkId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.DeleteMark = this.DeleteMark ?? 0;
            this.EnabledMark = this.EnabledMark ?? 1;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CustomerClerkId = keyValue;
        }
    }
}
