using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 功能频道
    /// </summary>
    public partial class ResFeatureChannel
    {
        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 频道名称
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// 模块
        /// </summary>
        public List<ModuleModelData> ModuleModelDatas { get; set; }
    }

    /// <summary>
    /// 功能模块
    /// </summary>
    public partial class ModuleModelData
    {
        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 模块方式（2 为链接）
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 功能
        /// </summary>
        public List<FunctionalModule> FunctionalModules { get; set; }
    }

    /// <summary>
    /// 功能
    /// </summary>
    public partial class FunctionalModule
    {
        /// <summary>
        /// 功能ID
        /// </summary>
        public string FunctionalConfigId { get; set; }

        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 功能编码
        /// </summary>
        public string FunctionalCode { get; set; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FunctionalName { get; set; }

        /// <summary>
        /// 功能值（链接等）
        /// </summary>
        public string FunctionalValue { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 功能方式（1 小程序，2 链接，3 原生）
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 企业版专用（1）
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 应用项目（4 用户中心）
        /// </summary>
        public int? AppProjectId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }

    /// <summary>
    /// 入口模块
    /// </summary>
    public partial class FuncModuleData
    {
        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 模块方式
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 功能
        /// </summary>
        public List<FunctionalModule> FunctionalModules { get; set; }
    }

    /// <summary>
    /// 门店功能
    /// </summary>
    public partial class StoreFunctionalModule
    {
        /// <summary>
        /// 功能ID
        /// </summary>
        public string FunctionalConfigId { get; set; }

        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 功能编码
        /// </summary>
        public string FunctionalCode { get; set; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FunctionalName { get; set; }

        /// <summary>
        /// 功能值
        /// </summary>
        public string FunctionalValue { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 功能方式
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 企业版专用
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 应用项目
        /// </summary>
        public int? AppProjectId { get; set; }


    }

    /// <summary>
    /// 首页切图入口
    /// </summary>
    public partial class ResCutoutMainMdel
    {
        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 频道名称
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// 入口
        /// </summary>
        public List<CutoutEntryDetail> CutoutEntryDetails { get; set; }
    }

    /// <summary>
    /// 切图入口项
    /// </summary>
    public partial class CutoutEntryDetail
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string EntryName { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string EntryImg { get; set; }

        /// <summary>
        /// 入口类型（2 为链接）
        /// </summary>
        public int? EntryType { get; set; }

        /// <summary>
        /// 入口值
        /// </summary>
        public string EntryValue { get; set; }

        /// <summary>
        /// 企业版专用（1）
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 应用项目（4 用户中心）
        /// </summary>
        public int? AppProjectId { get; set; }
    }
}
