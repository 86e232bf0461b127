using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员（消费者）
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerMain")]
    public partial class ClientConsumerMainEntity
    {
        /// <summary>
        /// 会员ID
        /// </summary>
        [Key]
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 微信唯一标识（unionid/openid）
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 会员数字编号
        /// </summary>
        public int? ConsumerIntId { get; set; }
        /// <summary>
        /// 会员编码
        /// </summary>
        public string ConsumerCode { get; set; }
        /// <summary>
        /// 会员小程序ID
        /// </summary>
        public string CustomerAPPExpandId { get; set; }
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
        /// 备注
        /// </summary>
        public string Remark { get; set; }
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
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// UnionId
        /// </summary>
        public string UnionId { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.ConsumerMainId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.DeleteMark = this.DeleteMark ?? 0;
            this.EnabledMark = this.EnabledMark ?? 1;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.ConsumerMainId = keyValue;
            this.ModifyDate = DateTime.Now;
        }
    }
}
