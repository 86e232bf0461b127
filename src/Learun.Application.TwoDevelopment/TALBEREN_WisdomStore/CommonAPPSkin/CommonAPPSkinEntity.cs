using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP皮肤
    /// </summary>
    [Table("TJ_WisdomStore_CommonAPPSkin")]
    public partial class CommonAPPSkinEntity
    {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        [Key]
        public string APPSkinId { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 皮肤名称
        /// </summary>
        public string SkinName { get; set; }

        /// <summary>
        /// 全局背景
        /// </summary>
        public string GlobalBackground { get; set; }

        /// <summary>
        /// 系统皮肤标记（1 系统皮肤，0 门店自己的皮肤）
        /// </summary>
        public int? SystemMark { get; set; }

        /// <summary>
        /// 使用方式（1 通用，2 个性化）
        /// </summary>
        public int? UseMode { get; set; }

        /// <summary>
        /// 默认皮肤标记
        /// </summary>
        public int? IsDefault { get; set; }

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

        #region 扩展操作
        /// <summary>
        /// 新增调用：生成主键和创建日期
        /// </summary>
        public void Create()
        {
            this.APPSkinId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
