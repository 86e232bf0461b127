using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 零售金加价请求
    /// </summary>
    public partial class ReqGetMailSaleRateModel
    {
        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 加价ID
        /// </summary>
        public string SaleRateId { get; set; }

        /// <summary>
        /// 加价模式
        /// </summary>
        public int? StatusMark { get; set; }
    }

    /// <summary>
    /// 零售金加价模式
    /// </summary>
    public partial class SaleRateEditModel
    {
        /// <summary>
        /// 加价ID
        /// </summary>
        public string SaleRateId { get; set; }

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
        /// 工费加价方式（1 加工费，2 倍率）
        /// </summary>
        public int SaleRateType { get; set; }

        /// <summary>
        /// 金价加价方式
        /// </summary>
        public int UnitGoldPriceMode { get; set; }

        /// <summary>
        /// 基础金价
        /// </summary>
        public double BaseGoldPrice { get; set; }

        /// <summary>
        /// 金价
        /// </summary>
        public double UnitGoldPrice { get; set; }

        /// <summary>
        /// 倍率
        /// </summary>
        public double? UnitRate { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public double? UnitFee { get; set; }

        /// <summary>
        /// 折扣B
        /// </summary>
        public double? RebateB { get; set; }

        /// <summary>
        /// 折扣C
        /// </summary>
        public double? RebateC { get; set; }

        /// <summary>
        /// 分段工费标识
        /// </summary>
        public int? UnitAddFeeListMark { get; set; }

        /// <summary>
        /// 分段工费
        /// </summary>
        public List<AddFeeModel> UnitAddFeeList { get; set; }
    }

    /// <summary>
    /// 分段工费
    /// </summary>
    public partial class AddFeeModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string SaleRateAddFeeId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ProcessFeeName { get; set; }

        /// <summary>
        /// 起
        /// </summary>
        public double ProcessFeeStart { get; set; }

        /// <summary>
        /// 止
        /// </summary>
        public double ProcessFeeEnd { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public double ProcessFee { get; set; }

        /// <summary>
        /// 删除
        /// </summary>
        public int DeleteMark { get; set; }
    }

    /// <summary>
    /// 零售金加价修改请求
    /// </summary>
    public partial class ReqSaleRateEdit
    {
        /// <summary>
        /// 加价模式
        /// </summary>
        public List<SaleRateEditModel> SaleRateModelList { get; set; }
    }

    /// <summary>
    /// 批发显示金重设置
    /// </summary>
    public partial class ReqSetPFPlusShowGoldWeightMark
    {
        /// <summary>
        /// 显示金重（0 不显示）
        /// </summary>
        public int PFPlusShowGoldWeightMark { get; set; }
    }
}
