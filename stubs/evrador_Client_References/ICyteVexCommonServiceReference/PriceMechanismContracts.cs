// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 定价设置请求
    /// </summary>
    public partial class ReqGetPriceMechanism : WcfBaseEntity
    {
        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 类别（1 零售，2 回收）
        /// </summary>
        public int? CategoryId { get; set; }
    }

    /// <summary>
    /// 定价设置（标价机制）
    /// </summary>
    public partial class ResGetWinPriceMechanismModel
    {
        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string PriceMechanismName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }

    /// <summary>
    /// 定价设置详情（金价加价项）
    /// </summary>
    public partial class ResGetWinPriceMechanism
    {
        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 金价名称（加价项）
        /// </summary>
        public string GoldTypeFeeId { get; set; }

        /// <summary>
        /// 加价项名称
        /// </summary>
        public string GoldTypeFeeName { get; set; }

        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 成色名称
        /// </summary>
        public string GoldTypeName { get; set; }

        /// <summary>
        /// 基础金价
        /// </summary>
        public decimal? BaseGoldPrice { get; set; }
    }

    /// <summary>
    /// 零售金加价列表请求
    /// </summary>
    public partial class ReqGetWinMailSaleRateList : WcfBaseEntity
    {
        /// <summary>
        /// 类别（1 零售，2 回收）
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// 门店基础价方式
        /// </summary>
        public int ShopBasePriceMark { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }
    }

    /// <summary>
    /// 零售金加价项
    /// </summary>
    public partial class ResGetWinMailSaleRate
    {
        /// <summary>
        /// 金价名称（加价项）
        /// </summary>
        public string GoldTypeFeeId { get; set; }

        /// <summary>
        /// 加价项名称
        /// </summary>
        public string GoldTypeFeeName { get; set; }

        /// <summary>
        /// 金价加价方式
        /// </summary>
        public int UnitGoldPriceMode { get; set; }

        /// <summary>
        /// 基础金价
        /// </summary>
        public decimal? BaseGoldPrice { get; set; }

        /// <summary>
        /// 金价
        /// </summary>
        public decimal? UnitGoldPrice { get; set; }
    }

    /// <summary>
    /// 账号注册请求
    /// </summary>
    public partial class ReqAccountRegistrationData : WcfBaseEntity
    {
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 推荐人
        /// </summary>
        public string ReferrerId { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string Rfrom { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string ShopBrandName { get; set; }

        /// <summary>
        /// 省
        /// </summary>
        public string Province { get; set; }

        /// <summary>
        /// 市
        /// </summary>
        public string City { get; set; }
    }
}
