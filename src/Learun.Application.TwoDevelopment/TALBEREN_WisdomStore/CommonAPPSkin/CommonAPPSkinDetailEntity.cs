using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP皮肤详情
    /// </summary>
    [Table("TJ_WisdomStore_CommonAPPSkinDetail")]
    public partial class CommonAPPSkinDetailEntity
    {
        /// <summary>
        /// 皮肤详情ID
        /// </summary>
        [Key]
        public string APPSkinDetailId { get; set; }

        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }

        /// <summary>
        /// 场景编号
        /// </summary>
        public string ScenesId { get; set; }

        /// <summary>
        /// 场景名称
        /// </summary>
        public string ScenesName { get; set; }

        /// <summary>
        /// 皮肤模式
        /// </summary>
        public int? SkinModel { get; set; }

        /// <summary>
        /// 皮肤值
        /// </summary>
        public string SkinValue { get; set; }

        /// <summary>
        /// 值A
        /// </summary>
        public string ValueA { get; set; }

        /// <summary>
        /// 值B
        /// </summary>
        public string ValueB { get; set; }

        /// <summary>
        /// 值C
        /// </summary>
        public string ValueC { get; set; }

        /// <summary>
        /// 值D
        /// </summary>
        public string ValueD { get; set; }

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
