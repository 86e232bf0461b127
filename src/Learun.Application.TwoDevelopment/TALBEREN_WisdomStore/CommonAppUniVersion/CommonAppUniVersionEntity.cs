using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 应用版本
    /// </summary>
    [Table("TJ_WisdomStore_CommonAppUniVersion")]
    public partial class CommonAppUniVersionEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string UniVersionId { get; set; }

        /// <summary>
        /// 程序编码
        /// </summary>
        public string ProgramCode { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string VersionNo { get; set; }

        /// <summary>
        /// 版本名称
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// 下载地址
        /// </summary>
        public string DownloadUrl { get; set; }

        /// <summary>
        /// 更新内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 强制更新
        /// </summary>
        public int? ForceMark { get; set; }

        /// <summary>
        /// 版本类型（1 当前版本）
        /// </summary>
        public int? MarkTypedata { get; set; }

        /// <summary>
        /// 测试版标识
        /// </summary>
        public int? UniTestMark { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
