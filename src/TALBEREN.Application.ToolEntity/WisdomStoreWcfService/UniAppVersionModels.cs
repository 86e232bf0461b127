using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 版本请求
    /// </summary>
    public partial class ReqUniAPPVersion
    {
        /// <summary>
        /// 程序编码
        /// </summary>
        public string AppVersionCode { get; set; }

        /// <summary>
        /// 程序编码
        /// </summary>
        public List<string> AppVersionCodes { get; set; }

        /// <summary>
        /// 测试版标识
        /// </summary>
        public int? UniTestMark { get; set; }
    }

    /// <summary>
    /// 版本信息
    /// </summary>
    public partial class ResUniAPPVersionModel
    {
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
        /// 测试版标识
        /// </summary>
        public int? UniTestMark { get; set; }
    }
}
