using Learun.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店顾问
    /// </summary>
    [Table("TJ_WisdomStore_CustomerClerk")]
    public partial class CustomerClerkEntity
    {
        /// <summary>
        /// 顾问ID
        /// </summary>
        [Key]
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 顾问编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string Nickname { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 所属门店
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string Avatar { get; set; }

        /// <summary>
        /// 联系方式图片
        /// </summary>
        public string ResumeBackground { get; set; }

        /// <summary>
        /// 微信二维码
        /// </summary>
        public string WechatUrl { get; set; }

        /// <summary>
        /// 关联的小程序用户
        /// </summary>
        public string WechatId { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        public string Attributes { get; set; }

        /// <summary>
        /// 置顶时间（等于创建时间为未置顶）
        /// </summary>
        public DateTime? TopDate { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 删除标记
        /// </summary>
        public int? DeleteMark { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 创建用户主键
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        public string CreateUserName { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? ModifyDate { get; set; }

        /// <summary>
        /// 修改用户主键
        /// </summary>
        public string ModifyUserId { get; set; }

        /// <summary>
        /// 修改用户
        /// </summary>
        public string ModifyUserName { get; set; }

        /// <summary>
        /// 置顶标记（置顶时间不等于创建时间时为 1）
        /// </summary>
        public int? TopMark { get; set; }

        /// <summary>
        /// 同一张顾问表的另一种读法（顾问服务的实体）转为本实体
        /// </summary>
        public static implicit operator CustomerClerkEntity(ClientCustomerClerkEntity entity)
        {
            if (entity == null)
                return null;
            var result = new CustomerClerkEntity();
            entity.Mapper(ref result);
            result.Nickname = entity.NickName;
            return result;
        }
    }
}
