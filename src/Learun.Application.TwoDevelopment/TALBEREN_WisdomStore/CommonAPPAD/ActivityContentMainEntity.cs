using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 资讯内容
    /// </summary>
    [Table("TJ_WisdomStore_ActivityContentMain")]
    public class ActivityContentMainEntity
    {
        /// <summary>
        /// 内容ID
        /// </summary>
        [Key]
        public string ActivityContentMainId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string ActCodeNo { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 宽屏内容
        /// </summary>
        public string ContentWidth { get; set; }

        /// <summary>
        /// 窄屏内容
        /// </summary>
        public string ContentNarrow { get; set; }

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
