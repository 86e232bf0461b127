using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 公共广告
    /// </summary>
    [Table("TJ_WisdomStore_CommonAPPAD")]
    public class CommonAPPADEntity
    {
        /// <summary>
        /// 广告ID
        /// </summary>
        [Key]
        public string APPADId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string FileUrl { get; set; }

        /// <summary>
        /// 图片参数
        /// </summary>
        public string FileParameterJson { get; set; }

        /// <summary>
        /// 链接类型
        /// </summary>
        public int? ADLinkMark { get; set; }

        /// <summary>
        /// 链接（资讯ID）
        /// </summary>
        public string ADLinkUrl { get; set; }

        /// <summary>
        /// 全局标记
        /// </summary>
        public int? GlobalMark { get; set; }

        /// <summary>
        /// 系统标记
        /// </summary>
        public int? SystemMark { get; set; }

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
    }
}
