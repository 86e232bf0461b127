/*
 * Request and response shapes for special-topic and limited-time activities and their styling.
 * SpecialMainId is the key that ties them together: ResEditSpecialMainModel returns it after a
 * save, and the detail, delete, product-list and common-style requests take it back as input.
 * Style data flows through ResSpecialStyleMainModel and SpecialStyleMainInfo. ResCommonStyleParam
 * is both read by a style query and sent back in ReqChannelDetailsExpand.Details when saving. The
 * types carry no logic.
 */
using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{

    /// <summary>
    /// 专题分页列表参数
    /// </summary>
    public class ReqQureySpecialMainModelList
    {
        /// <summary>
        /// 活动类型（1专题 2限时抢购）
        /// </summary>
        public int? ActivityType { get; set; }
        public Pagination Page { get; set; }
    }

    /// <summary>
    /// 专题详情参数
    /// </summary>
    public class ReqQureySpecialMainModelInfo
    {
        public string SpecialMainId { get; set; }
    }

    /// <summary>
    /// 删除专题参数
    /// </summary>
    public class ReqDeleteSpecialMainModel
    {
        public string SpecialMainId { get; set; }
    }

    /// <summary>
    /// 新增/修改专题参数
    /// </summary>
    public partial class ReqEditSpecialMainModel
    {
        public string SubTitle { get; set; }
        public int? ActivityType { get; set; }
        /// <summary>
        /// 优惠方式（1抢购价 2立减 3折扣）
        /// </summary>
        public int? DiscountType { get; set; }
        public int? EnabledMark { get; set; }
        public string ShareTitle { get; set; }
        public string ShareLogo { get; set; }
        public string ShareDescription { get; set; }
        public List<ReqEditProductConfig> ProductConfigList { get; set; }
    }

    /// <summary>
    /// 新增/修改专题结果
    /// </summary>
    public class ResEditSpecialMainModel
    {
        public string SpecialMainId { get; set; }
    }

    /// <summary>
    /// 专题活动
    /// </summary>
    public partial class ResSpecialMainModelInfo
    {
        public string SpecialMainId { get; set; }
        public string CustomerId { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public int? ActivityType { get; set; }
        public int? CategoryId { get; set; }
        public int? DiscountType { get; set; }
        public int? EnabledMark { get; set; }
        /// <summary>
        /// Two style keys are kept: StyleMainId, and SpecialStyleMainId, which matches the key of
        /// ResSpecialStyleMainModel.
        /// </summary>
        public string StyleMainId { get; set; }
        public string SpecialStyleMainId { get; set; }
        /// <summary>
        /// Start and end are strings, not DateTime, so comparing them or working out a remaining
        /// time needs parsing first.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string CoverPicture { get; set; }
        public string BackgroundColor { get; set; }
        /// <summary>
        /// 活动状态（1未发布 2进行中 3未开始 4已结束 5已下线）
        /// </summary>
        public int ActivityStatus { get; set; }
        /// <summary>
        /// ActivityStatus above is a plain int, so a value never set reads 0, which none of its
        /// listed states (1 to 5) uses.
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// 限时活动
    /// </summary>
    public partial class ResSpecialMainModel
    {
        public string SubTitle { get; set; }
        /// <summary>
        /// LimitSecond below is a plain int: it reads 0 when unset, the same value as a countdown
        /// that has run out.
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// 剩余秒数
        /// </summary>
        public int LimitSecond { get; set; }
        public StoreFunctionalModule FunctionalModule { get; set; }
    }

    /// <summary>
    /// 功能模块入口
    /// </summary>
    public partial class StoreFunctionalModule
    {
        /// <summary>
        /// StoreFunctionalModule is partial: this declaration adds ModuleName and SortCode, and the
        /// declaration in the functional-module file adds the IDs, codes, links and marks, so both
        /// form one type.
        /// </summary>
        public string ModuleName { get; set; }
        public int? SortCode { get; set; }
    }

    /// <summary>
    /// 专题样式
    /// </summary>
    public partial class ResSpecialStyleMainModel
    {
        public string SpecialStyleMainId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// DoorwayDataNums below is a count held as a string, so it must be parsed before it is
        /// used as a number.
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 首页入口展示商品数
        /// </summary>
        public string DoorwayDataNums { get; set; }
    }

    /// <summary>
    /// 专题页样式
    /// </summary>
    public class SpecialStyleMainInfo
    {
        public string Title { get; set; }
        public string StyleMainId { get; set; }
        public int? DataCategory { get; set; }
        public string ForegroundImage { get; set; }
        public string BackgroundImage { get; set; }
        public string BackgroundColor { get; set; }
        public string ShareTitle { get; set; }
        public string ShareLogo { get; set; }
        public string ShareDescription { get; set; }
    }

    /// <summary>
    /// 新人价/限时活动主题
    /// </summary>
    public partial class ResLimitActivityFatModel
    {
        public ResSpecialMainModel SpecialMainModel { get; set; }
        public ResSpecialStyleMainModel SpecialStyleMainModel { get; set; }
        /// <summary>
        /// TotalCount is set apart from ProductInfoList, so it need not equal the list's Count; for
        /// example it stays 0 with a full list if it is never set.
        /// </summary>
        public int TotalCount { get; set; }
        public List<ProductConfigInfo> ProductInfoList { get; set; }
    }

    /// <summary>
    /// 专属活动专享产品参数
    /// </summary>
    public class ReqQueryProductListToc
    {
        /// <summary>
        /// Same key that ResEditSpecialMainModel returns; IsHome below is false when omitted.
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 是否首页入口
        /// </summary>
        public bool IsHome { get; set; }
    }

    /// <summary>
    /// 专属活动专享产品
    /// </summary>
    public class ResQueryProductListToc
    {
        public string Title { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public SpecialStyleMainInfo StyleMainInfo { get; set; }
        public List<ProductConfigInfo> ProductInfoList { get; set; }
    }

    /// <summary>
    /// 活动通用样式参数
    /// </summary>
    public class ReqCommonStyleParam
    {
        public string SpecialMainId { get; set; }
        /// <summary>
        /// Paired with SpecialMainId; ReqChannelDetailsExpand carries the same ChannelDetailId when
        /// saving.
        /// </summary>
        public string ChannelDetailId { get; set; }
    }

    /// <summary>
    /// 活动通用样式
    /// </summary>
    public class ResCommonStyleParam
    {
        public string ParamId { get; set; }
        public string ParamKey { get; set; }
        public string ParamName { get; set; }
        /// <summary>
        /// 参数值
        /// </summary>
        public string ParamValues { get; set; }
        public int? SortCode { get; set; }
    }

    /// <summary>
    /// 保存活动扩展参数
    /// </summary>
    public class ReqChannelDetailsExpand
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActiveDataId { get; set; }
        /// <summary>
        /// 活动频道明细ID
        /// </summary>
        public string ChannelDetailId { get; set; }
        /// <summary>
        /// Reuses the response type ResCommonStyleParam, so parameters read from the style query
        /// can be edited and sent back in the same shape.
        /// </summary>
        public List<ResCommonStyleParam> Details { get; set; }
    }
}
