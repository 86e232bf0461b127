/*
 * Computes marked-up prices for goods from a client's add-price rules, maps price-mechanism ids to
 * flags, and fills the countdown and status fields of order detail and list entries.
 * AnalyzeAddPriceModel finds the rule whose PriceAddId matches and may exclude the item by
 * gold-weight bands. It then runs one branch, chosen by AddPriceModel and AddPriceCategory, that
 * writes either a sale work-fee price or a cost-price rate through ref parameters, with range
 * lookups done by GetSaleFeePriceOrRate. GetPriceMechanismMark and GetNoStockMark check the same
 * eight mechanism ids. The two countdown extensions read close-window settings from Config and get
 * the remaining time from Utils.CheckCountdown_20210521; they then set display keys and names,
 * mark disabled or expired orders invalid, and allow buying again for eight days after creation.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

#region 文字版价格接口Model的分析结果
// 1.判断是否计算销售工费（AddPriceModel == 1）{这个借口不用}
// 2.计算销售工费方式（AddPriceCategory == 1
//                  AddPriceBatchList（销售工费 当数据为空  当价格范围写 起始价格 ：最大-1，固定设置处理，使比例价格正常设置） 
//                  AddWorkFeeValue（精品工费）
//                  ） 
// 3.计算总加价比例（工料系数） AddPriceCategory == 2
//                   AddPriceBatchList（成本价格系数 当数据为空  当价格范围写 起始价格 ：最大-1，固定设置处理，使比例价格正常设置）
//
// 4.判断是否有产品款式分组设置（第一组分组为销售工费取值）
//                    AddPriceCategory == 3                        
//                    AddPriceBatchList（销售工费 当数据为空  当价格范围写 起始价格 ：最大-1，固定设置处理，使比例价格正常设置）
//                    AddPriceBatchList1（销售工费 当数据为空  当价格范围写 起始价格 ：最大-1，固定设置处理，使比例价格正常设置）
//                                AddWorkFeeValue（精品工费）
//                    AddPriceBatchList2（系数 当数据为空  当价格范围写 起始价格 ：最大-1，固定设置处理，使比例价格正常设置）
//
// 5.店铺搜索设置（OR逻辑关系）
//                            IntelligentPriceRange2（Range2设置 没有不用设置  没有这个属性  -1 为启动Range2 IntelligentPriceCategory）
//                            IntelligentPriceRange3
//                            IntelligentOtherRange（启动Range2 IntelligentPriceCategory）

#endregion

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvert
    {
        #region 价格接口
        /// <summary>
        /// 根据价格归类分析
        /// </summary>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="ComparePriceAddId"></param>
        ///  <param name="CostPrice"></param>成本价
        /// <param name="BaseFee"></param>基础金料价
        /// <param name="MallSaleFeePrice"></param>产品返回销售价
        public static void AnalyzeAddPriceModel(List<ClientAddPriceModel> ClientAddPriceList, string ComparePriceAddId, double CostPrice, double baseSaleFeePrice, double baseSaleOtherFeePrice, ref double BaseFee, ref double MallSaleFeePrice, ref double Rate, ref string ProcessFeeName, ref bool IsMatch, double GoldWeight = 0)
        {
            // FirstOrDefault returns the first rule whose PriceAddId equals ComparePriceAddId by
            // ordinal string equality; later rules with the same id are ignored, and no match
            // yields null.
            var GoodsAddPrice = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == ComparePriceAddId);
            // When the lookup is empty the item counts as unpriced: IsMatch is cleared and the
            // method returns before the final rounding, so MallSaleFeePrice, Rate and
            // ProcessFeeName keep the values the caller passed in.
            if (GoodsAddPrice.IsEmpty())
            {
                IsMatch = false;
                return;
            }
            // The gold-weight exclusion runs only when the rule is not in the sales-work-fee
            // model, its category is not the total rate, the shop search setting has a non-empty
            // GoldWeightList and GoldWeightMark equals one. Rules that pass this check go on to
            // the category branches below.
            if ((GoodsAddPrice == null || GoodsAddPrice.AddPriceModel != (int)EnumClientAddPriceModel.IsSalesWorkFee) && (GoodsAddPrice == null || GoodsAddPrice.AddPriceCategory != (int)EnumClientAddPriceCategory.TotalAddPriceRate) && GoodsAddPrice.ShopSearchSetting.GoldWeightList.IsNotEmptyList() && GoodsAddPrice.ShopSearchSetting.GoldWeightMark == (int)EnumNumMark.one)
            {
                var _goldWeight = GoldWeight.ToDecimal();
                // Each band is half-open, StartGold inclusive and EndGold exclusive: with a band
                // from 2 to 5, a weight of 2 or 4.9 hits it and 5 does not. Hitting any band
                // excludes the item, clearing IsMatch and returning without computing a price.
                if (GoodsAddPrice.ShopSearchSetting.GoldWeightList.Where(t => t.StartGold <= _goldWeight && t.EndGold > _goldWeight).IsNotEmptyList())
                {
                    IsMatch = false;
                    return;
                }
            }


            // The branches are tested in order and only the first that holds runs. This one needs
            // both the sales-work-fee model and the sales-work-fee category; the third branch
            // handles the same category under any other model with the same body, and a rule
            // matching no branch leaves the outputs untouched apart from rounding.
            if (GoodsAddPrice != null && GoodsAddPrice.AddPriceModel == (int)EnumClientAddPriceModel.IsSalesWorkFee && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.IsSalesWorkFee)
            {
                // The name is set before the range lookup, which receives it by ref, so it stays
                // the label unless GetSaleFeePriceOrRate replaces it.
                ProcessFeeName = "精品工费";
                // Range pricing applies only when the batch list has rows and WorkFeeCategory
                // selects it; the value looked up is the sum of both base fees, and IsMatch
                // reports whether a range covered it.
                if (GoodsAddPrice.AddPriceBatchList.IsNotEmptyList() && GoodsAddPrice.WorkFeeCategory == (int)EnumWorkFeeCategory.IsSalesWorkFee)
                {
                    MallSaleFeePrice = GetSaleFeePriceOrRate((baseSaleFeePrice + baseSaleOtherFeePrice), GoodsAddPrice.AddPriceBatchList, ref ProcessFeeName, ref IsMatch);
                }
                else if (GoodsAddPrice.WorkFeeCategory == (int)EnumWorkFeeCategory.IsSalesPrecious && GoodsAddPrice.AddWorkFeeValue.IsNotEmpty())
                {
                    // The precious fee is a flat amount parsed from AddWorkFeeValue and added to
                    // both base fees: bases of 100 and 20 with a value of 30 give 150.
                    IsMatch = true;
                    MallSaleFeePrice = baseSaleFeePrice + baseSaleOtherFeePrice + GoodsAddPrice.AddWorkFeeValue.ToDouble();
                }

                // IsMatch is by ref and is not reset on entry, so this fallback fires only if it
                // is false here; callers need to pass false for it to cover an unmatched range or
                // a missing fee. The fallback adds 50 to the base sum: bases of 100 and 20 give
                // 170.
                if (!IsMatch)
                {
                    IsMatch = true;
                    MallSaleFeePrice = baseSaleFeePrice + baseSaleOtherFeePrice + 50;
                }
            }
            else if (GoodsAddPrice != null && GoodsAddPrice.AddPriceModel == (int)EnumClientAddPriceModel.IsSalesWorkFee && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.TotalAddPriceRate)
            {
                // In the total-rate category under the sales-work-fee model, the rate comes from
                // CostPrice looked up in AddPriceBatchList; MallSaleFeePrice is not written here,
                // only rounded at the end.
                if (GoodsAddPrice.AddPriceBatchList.IsNotEmptyList())
                {
                    Rate = GetSaleFeePriceOrRate(CostPrice, GoodsAddPrice.AddPriceBatchList, ref ProcessFeeName, ref IsMatch);
                }
                // Without a matching range the rate defaults to 2, again only when IsMatch was
                // false on entry.
                if (!IsMatch)
                {
                    IsMatch = true;
                    Rate = 2;
                }
            }
            else if (GoodsAddPrice != null && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.IsSalesWorkFee)
            {
                // Reached for the sales-work-fee category under any model other than the one in
                // the first branch; the steps and the 50 fallback are identical to that branch.
                ProcessFeeName = "精品工费";
                if (GoodsAddPrice.AddPriceBatchList.IsNotEmptyList() && GoodsAddPrice.WorkFeeCategory == (int)EnumWorkFeeCategory.IsSalesWorkFee)
                {
                    MallSaleFeePrice = GetSaleFeePriceOrRate((baseSaleFeePrice + baseSaleOtherFeePrice), GoodsAddPrice.AddPriceBatchList, ref ProcessFeeName, ref IsMatch);
                }
                else if (GoodsAddPrice.WorkFeeCategory == (int)EnumWorkFeeCategory.IsSalesPrecious && GoodsAddPrice.AddWorkFeeValue.IsNotEmpty())
                {
                    IsMatch = true;
                    MallSaleFeePrice = baseSaleFeePrice + baseSaleOtherFeePrice + GoodsAddPrice.AddWorkFeeValue.ToDouble();
                }

                if (!IsMatch)
                {
                    IsMatch = true;
                    MallSaleFeePrice = baseSaleFeePrice + baseSaleOtherFeePrice + 50;
                }
            }
            else if (GoodsAddPrice != null && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.TotalAddPriceRate)
            {
                // Unlike the second branch, this category reads its cost-price rate ranges from
                // AddPriceBatchList2.
                if (GoodsAddPrice.AddPriceBatchList2.IsNotEmptyList())
                {
                    Rate = GetSaleFeePriceOrRate(CostPrice, GoodsAddPrice.AddPriceBatchList2, ref ProcessFeeName, ref IsMatch);
                }
                if (!IsMatch)
                {
                    IsMatch = true;
                    Rate = 2;
                }
            }
            else if (GoodsAddPrice != null && GoodsAddPrice.AddPriceModel != (int)EnumClientAddPriceModel.IsSalesWorkFee && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.IsSalesWorkFee_Car)
            {
                // Splits by weight: a weight at or below GroupGoldWeight, with rows in
                // AddPriceBatchList12, is priced by cost-price rate; a heavier item, or one with
                // no list12 rows, is priced by work fee from AddPriceBatchList11. With a
                // GroupGoldWeight of 3, a 3 g item takes the rate path and a 3.1 g item the fee
                // path. A caller that omits GoldWeight passes 0, which takes the rate path when
                // list12 has rows and GroupGoldWeight is not negative.
                if (GoodsAddPrice.AddPriceBatchList12.IsNotEmptyList() && GoldWeight <= GoodsAddPrice.GroupGoldWeight)
                {
                    Rate = GetSaleFeePriceOrRate(CostPrice, GoodsAddPrice.AddPriceBatchList12, ref ProcessFeeName, ref IsMatch);
                    // The rate fallback of 2 sits inside this arm, so it cannot reach the work-fee
                    // arm below.
                    if (!IsMatch)
                    {
                        IsMatch = true;
                        Rate = 2;
                    }
                }
                else
                {
                    ProcessFeeName = "精品工费";
                    // The work-fee arm mirrors the first branch but reads its ranges from
                    // AddPriceBatchList11.
                    if (GoodsAddPrice.AddPriceBatchList11.IsNotEmptyList() && GoodsAddPrice.WorkFeeCategory == (int)EnumWorkFeeCategory.IsSalesWorkFee)
                    {
                        MallSaleFeePrice = GetSaleFeePriceOrRate((baseSaleFeePrice + baseSaleOtherFeePrice), GoodsAddPrice.AddPriceBatchList11, ref ProcessFeeName, ref IsMatch);
                    }
                    else if (GoodsAddPrice.WorkFeeCategory == (int)EnumWorkFeeCategory.IsSalesPrecious && GoodsAddPrice.AddWorkFeeValue.IsNotEmpty())
                    {
                        IsMatch = true;
                        MallSaleFeePrice = baseSaleFeePrice + baseSaleOtherFeePrice + GoodsAddPrice.AddWorkFeeValue.ToDouble();
                    }

                    // The same base-plus-50 fallback, applied only when neither the range lookup
                    // nor the precious fee set IsMatch.
                    if (!IsMatch)
                    {
                        IsMatch = true;
                        MallSaleFeePrice = baseSaleFeePrice + baseSaleOtherFeePrice + 50;
                    }
                }


            }

            // 保留两位小数
            MallSaleFeePrice = MallSaleFeePrice.ToDouble(2);
        }

        /// <summary>
        /// 根据价格归类分析
        /// </summary>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="ComparePriceAddId"></param>
        ///  <param name="CostPrice"></param>成本价
        /// <param name="BaseFee"></param>基础金料价
        /// <param name="MallSaleFeePrice"></param>产品返回销售价
        public static void AnalyzeAddPriceModel(List<ClientAddPriceModel> ClientAddPriceList, string ComparePriceAddId, double CostPrice, double baseSaleFeePrice, double baseSaleOtherFeePrice, ref double BaseFee, ref double MallSaleFeePrice, ref double Rate)
        {
            // This overload has no IsMatch, gold-weight exclusion, work-fee choice, fallback
            // values, weight-split category or rounding; it only fills MallSaleFeePrice or Rate
            // from the matching range list. A missing rule, or one matching no branch, leaves
            // every ref output as passed in.
            var GoodsAddPrice = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == ComparePriceAddId);


            // The branch order matches the full overload, but the two-argument
            // GetSaleFeePriceOrRate is used, so no fee name or match flag comes back.
            if (GoodsAddPrice != null && GoodsAddPrice.AddPriceModel == (int)EnumClientAddPriceModel.IsSalesWorkFee && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.IsSalesWorkFee)
            {
                MallSaleFeePrice = GetSaleFeePriceOrRate((baseSaleFeePrice + baseSaleOtherFeePrice), GoodsAddPrice.AddPriceBatchList);
            }
            else if (GoodsAddPrice != null && GoodsAddPrice.AddPriceModel == (int)EnumClientAddPriceModel.IsSalesWorkFee && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.TotalAddPriceRate)
            {
                Rate = GetSaleFeePriceOrRate(CostPrice, GoodsAddPrice.AddPriceBatchList);
            }
            else if (GoodsAddPrice != null && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.IsSalesWorkFee)
            {
                MallSaleFeePrice = GetSaleFeePriceOrRate((baseSaleFeePrice + baseSaleOtherFeePrice), GoodsAddPrice.AddPriceBatchList);
            }
            else if (GoodsAddPrice != null && GoodsAddPrice.AddPriceCategory == (int)EnumClientAddPriceCategory.TotalAddPriceRate)
            {
                // The total-rate category outside the sales-work-fee model reads
                // AddPriceBatchList2, as in the full overload.
                Rate = GetSaleFeePriceOrRate(CostPrice, GoodsAddPrice.AddPriceBatchList2);
            }
        }
        #endregion

        #region 价格机制
        /// <summary>
        /// 设置价格机制
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetPriceMechanismMark(string PriceMechanismId)
        {
            #region  抓取数据写入  临时解决方案 20200703
            // Each id is compared with == on strings, an ordinal, case-sensitive match; any of the
            // eight listed mechanisms yields 1, and the order of the checks does not change the
            // result.
            if (EnumPriceMechanism.ZHPriceMechanism == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismJT == PriceMechanismId)
            {
                return 1;
            }

            if (EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId)
            {
                return 1;
            }

            if (EnumPriceMechanism.PriceMechanismTL == PriceMechanismId)
            {
                return 1;
            }

            if (EnumPriceMechanism.PriceMechanismJC == PriceMechanismId)
            {
                return 1;
            }

            if (EnumPriceMechanism.PriceMechanismIP == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismYS == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismLZ == PriceMechanismId)
            {
                return 1;
            }

            #endregion

            // Any id not listed above falls through to the value of EnumPriceMechanismMark.拉取接口.
            return (int)EnumPriceMechanismMark.拉取接口;
        }
        /// <summary>
        /// 设置停产（库存小于等于0） 
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetNoStockMark(string PriceMechanismId)
        {
            #region  抓取数据写入  临时解决方案 20200703
            // Checks the same eight mechanism ids as GetPriceMechanismMark in a different order
            // and returns 1 for each, so the two methods give identical results for any input.
            if (EnumPriceMechanism.ZHPriceMechanism == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismJT == PriceMechanismId)
            {
                return 1;
            }

            if (EnumPriceMechanism.PriceMechanismTL == PriceMechanismId)
            {
                return 1;
            }

            if (EnumPriceMechanism.PriceMechanismJC == PriceMechanismId)
            {
                return 1;
            }

            if (EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismIP == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismYS == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismLZ == PriceMechanismId)
            {
                return 1;
            }

            #endregion

            // Unlisted ids get the same fallback value as in GetPriceMechanismMark.
            return (int)EnumPriceMechanismMark.拉取接口;
        }
        #endregion

        #region 时间倒计时
        /// <summary>
        /// 获取倒计时
        /// </summary>
        /// <param name="resPlusOrder"></param>
        /// <param name="sumGoldWeight"></param>
        /// <returns></returns>
        public static ResPlusOrderEntry GetOrderCountdown(this ResPlusOrderEntry resPlusOrder, double sumGoldWeight = 0, SearchExpendModel expendModel = null)
        {
            try
            {
                // The merchant label is used only in the transfer prompt built after the
                // countdown.
                string merchantName = "平台";
                // The close-window bounds are treated as hour offsets from midnight, because they
                // are later passed to AddHours.
                double OrderCloseStartTime = Config.GetValue("OrderCloseStartTime").ToDouble();
                double OrderCloseEndTime = Config.GetValue("OrderCloseEndTime").ToDouble();
                // The configured transfer time is multiplied by 60 and then shown as minutes in
                // the prompt, so a setting of 0.5 gives 30. A total gold weight of 1 or more
                // overrides it with 30, whatever the setting.
                double ConversionOrderTime = Config.GetValue("ConversionOrderTime").ToDouble() * 60;
                // 超过一克时间改为30分钟
                if (sumGoldWeight >= 1)
                    ConversionOrderTime = 30;
                // 待确认
                if (resPlusOrder.OrderState == (int)EnumOrderStatus.Wait_Confirm)
                {
                    // 待付款
                    if (resPlusOrder.PaymentState == (int)PaymentStatus.Wait_Payment || sumGoldWeight >= 1)
                    {
                        //启用状态
                        if (resPlusOrder.EnabledMark == (int)Learun.Util.Enabled.Mark)
                        {
                            // An order that is awaiting payment, or has a total gold weight of at
                            // least 1, gets a countdown here only if it is enabled. DateTime.Parse
                            // throws on an unparsable CreateDate, which jumps to the catch and
                            // returns the entry with only the fields set so far. CountdownMinutes
                            // becomes whole seconds, with halves rounded away from zero: 12.345
                            // minutes gives 740.7, which becomes 741.
                            var count = Utils.CheckCountdown_20210521(DateTime.Parse(resPlusOrder.CreateDate), ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                            resPlusOrder.OrderCloseTime = Math.Round(count.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                            resPlusOrder.OrderCloseMark = (int)EnumNumMark.one;
                            resPlusOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                            resPlusOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                            // OrderCloseMark was set to one just above, so this block always runs
                            // and replaces the raw hour numbers with today's clock times. The end
                            // time is moved back one millisecond, so an end hour of 18 shows as
                            // 17:59:59 in the current culture's long time format.
                            if (resPlusOrder.OrderCloseMark == (int)EnumNumMark.one)
                            {
                                resPlusOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                                resPlusOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                            }

                        }
                    }
                    // 待收货
                    else if (resPlusOrder.PaymentState == (int)PaymentStatus.Wait_PaymentDelivery && resPlusOrder.PaymentNo.IsNotEmpty() && resPlusOrder.EnabledMark == (int)Learun.Util.Enabled.Mark)
                    {
                        // Paid orders waiting for delivery that have a payment number use a fixed
                        // 1440-minute window instead of the configured one, and that value then
                        // appears in the transfer prompt below.
                        ConversionOrderTime = 1440;
                        var count = Utils.CheckCountdown_20210521(DateTime.Parse(resPlusOrder.CreateDate), ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                        resPlusOrder.OrderCloseTime = Math.Round(count.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                        resPlusOrder.OrderCloseMark = (int)EnumNumMark.one;
                        resPlusOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                        resPlusOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                        if (resPlusOrder.OrderCloseMark == (int)EnumNumMark.one)
                        {
                            resPlusOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                            resPlusOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                        }
                    }

                    // The prompt is written for every order in the waiting-confirm state, even
                    // when neither countdown branch ran, and embeds the minutes as a number, for
                    // example 30. The payment prompt is a copy of the same text.
                    resPlusOrder.ConversionOrderTime = $"请在{ConversionOrderTime}分钟内点击“{merchantName}下单”转单";
                    resPlusOrder.PayMentOrderTime = resPlusOrder.ConversionOrderTime;

                }

                //  订单状态
                switch (resPlusOrder.OrderState)
                {
                    // The switch maps OrderState to a key and a display name; unlisted states, and
                    // shipment-state orders matching neither express condition, keep whatever key
                    // and name they already had.
                    case (int)EnumOrderStatus.Wait_Confirm:
                        resPlusOrder.OrderStateKey = "WaitConfirm";
                        resPlusOrder.OrderStateName = " 待确认";

                        //  如果是优企专购
                        if (expendModel != null && expendModel.WxPayMark && resPlusOrder.PaymentState != (int)PaymentStatus.Wait_PaymentDelivery)
                        {
                            resPlusOrder.OrderStateKey = "WaitPayment";
                            resPlusOrder.OrderStateName = " 待付款";
                        }
                        break;
                    // A shipment-state order counts as awaiting shipment only when it is both
                    // unshipped and paid-awaiting-delivery; an express state of awaiting sign-off
                    // shows it as awaiting receipt.
                    case (int)EnumOrderStatus.Wait_Shipment:
                        //  待发货
                        if (resPlusOrder.ExpressState == (int)ExpressStatus.Wait_Shipment && resPlusOrder.PaymentState == (int)PaymentStatus.Wait_PaymentDelivery)
                        {
                            resPlusOrder.OrderStateKey = "WaitShipment";
                            resPlusOrder.OrderStateName = " 待发货";
                        }
                        // 待收货
                        else if (resPlusOrder.ExpressState == (int)ExpressStatus.Wait_Signedfor)
                        {
                            resPlusOrder.OrderStateKey = "Waitcomplete";
                            resPlusOrder.OrderStateName = " 待收货";
                        }
                        break;
                    case (int)EnumOrderStatus.Yes_Complete:
                        resPlusOrder.OrderStateKey = "IsComplete";
                        resPlusOrder.OrderStateName = "已完成";
                        break;
                    case (int)EnumOrderStatus.Yes_Cancel:
                        resPlusOrder.OrderStateKey = "IsCancel";
                        resPlusOrder.OrderStateName = "已取消";
                        break;
                    default:
                        break;
                }
                //  由于价格设置问题，无价格订单显示已失效
                if ((resPlusOrder.EnabledMark == (int)Learun.Util.Enabled.No && resPlusOrder.OrderState != (int)EnumOrderStatus.Yes_Cancel) || (resPlusOrder.OrderCloseTime <= 0 && resPlusOrder.OrderState == (int)EnumOrderStatus.Wait_Confirm))
                {
                    // This runs after the switch and overrides its key: a disabled order that is
                    // not cancelled, or a waiting-confirm order whose countdown is zero or below,
                    // becomes invalid and is disabled. When no countdown was computed above, the
                    // OrderCloseTime the entry already carried decides the second test.
                    resPlusOrder.OrderStateKey = "IsInvalid";
                    resPlusOrder.OrderStateName = "已失效";
                    resPlusOrder.EnabledMark = (int)Learun.Util.Enabled.No;
                }

                //重新购买判断
                if (resPlusOrder.EnabledMark == (int)Learun.Util.Enabled.No && resPlusOrder.CreateDate != null)
                {
                    // Buying again is offered to any disabled entry, including one just
                    // invalidated, until eight days after CreateDate: an order created at 10:00 on
                    // day 0 qualifies until 10:00 on day 8. Otherwise BuyAgainMark keeps its
                    // incoming value.
                    DateTime 有效期 = resPlusOrder.CreateDate.ToDate().AddDays(8);
                    if (有效期 > DateTime.Now)
                    {
                        resPlusOrder.BuyAgainMark = (int)EnumBuyAgain.Yes;
                    }
                }
            }
            catch (Exception)
            {

            }

            // The same instance is returned, changed in place, so the call can be chained; after a
            // caught failure it comes back with only the fields set before the throw.
            return resPlusOrder;
        }
        /// <summary>
        /// 获取倒计时
        /// </summary>
        /// <param name="resPlusOrder"></param>
        /// <param name="sumGoldWeight"></param>
        /// <returns></returns>
        public static ResPlusOrderList GetOrderListCountdown(this ResPlusOrderList resPlusOrder, double sumGoldWeight = 0, SearchExpendModel expendModel = null)
        {
            try
            {
                // List rows go through the same steps as GetOrderCountdown; the only difference is
                // the catch, which logs the message.
                string merchantName = "平台";
                double OrderCloseStartTime = Config.GetValue("OrderCloseStartTime").ToDouble();
                double OrderCloseEndTime = Config.GetValue("OrderCloseEndTime").ToDouble();
                // A gold weight of 1 or more sets the transfer time to 30 minutes before the state
                // checks, and it also makes the countdown below run for an enabled waiting-confirm
                // row, whatever its payment state.
                double ConversionOrderTime = Config.GetValue("ConversionOrderTime").ToDouble() * 60;
                // 超过一克时间改为30分钟
                if (sumGoldWeight >= 1)
                    ConversionOrderTime = 30;
                // 待确认
                if (resPlusOrder.OrderState == (int)EnumOrderStatus.Wait_Confirm)
                {
                    // 待付款
                    if (resPlusOrder.PaymentState == (int)PaymentStatus.Wait_Payment || sumGoldWeight >= 1)
                    {
                        //启用状态
                        if (resPlusOrder.EnabledMark == (int)Learun.Util.Enabled.Mark)
                        {
                            // The creation time, the window in minutes and the two hour bounds go
                            // to Utils.CheckCountdown_20210521, and the minutes it returns become
                            // whole seconds, rounded away from zero.
                            var count = Utils.CheckCountdown_20210521(DateTime.Parse(resPlusOrder.CreateDate), ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                            resPlusOrder.OrderCloseTime = Math.Round(count.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                            resPlusOrder.OrderCloseMark = (int)EnumNumMark.one;
                            resPlusOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                            resPlusOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                            // Always true after the assignment above: the hour values written just
                            // before are replaced by today's clock times, with the end one
                            // millisecond short of the hour.
                            if (resPlusOrder.OrderCloseMark == (int)EnumNumMark.one)
                            {
                                resPlusOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                                resPlusOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                            }

                        }
                    }
                    // 待收货
                    else if (resPlusOrder.PaymentState == (int)PaymentStatus.Wait_PaymentDelivery && resPlusOrder.PaymentNo.IsNotEmpty() && resPlusOrder.EnabledMark == (int)Learun.Util.Enabled.Mark)
                    {
                        // The paid-awaiting-delivery window is fixed at 1440 minutes and overrides
                        // both the configured value and the 30-minute gold-weight value.
                        ConversionOrderTime = 1440;
                        var count = Utils.CheckCountdown_20210521(DateTime.Parse(resPlusOrder.CreateDate), ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                        resPlusOrder.OrderCloseTime = Math.Round(count.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                        resPlusOrder.OrderCloseMark = (int)EnumNumMark.one;
                        resPlusOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                        resPlusOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                        if (resPlusOrder.OrderCloseMark == (int)EnumNumMark.one)
                        {
                            resPlusOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                            resPlusOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                        }
                    }
                    // Set for every waiting-confirm row, whichever branch ran, using the window in
                    // force after the branches above.
                    resPlusOrder.ConversionOrderTime = $"请在{ConversionOrderTime}分钟内点击“{merchantName}下单”转单";
                    resPlusOrder.PayMentOrderTime = resPlusOrder.ConversionOrderTime;

                }


                //  订单状态
                switch (resPlusOrder.OrderState)
                {
                    // The keys and names match the detail version, leading spaces in the names
                    // included, so both views show the same text.
                    case (int)EnumOrderStatus.Wait_Confirm:
                        resPlusOrder.OrderStateKey = "WaitConfirm";
                        resPlusOrder.OrderStateName = " 待确认";

                        //  如果是优企专购
                        if (expendModel != null && expendModel.WxPayMark && resPlusOrder.PaymentState != (int)PaymentStatus.Wait_PaymentDelivery)
                        {
                            resPlusOrder.OrderStateKey = "WaitPayment";
                            resPlusOrder.OrderStateName = " 待付款";
                        }
                        break;
                    case (int)EnumOrderStatus.Wait_Shipment:
                        //  待发货
                        if (resPlusOrder.ExpressState == (int)ExpressStatus.Wait_Shipment && resPlusOrder.PaymentState == (int)PaymentStatus.Wait_PaymentDelivery)
                        {
                            // Unshipped rows that are paid-awaiting-delivery show as awaiting
                            // shipment; other shipment-state rows fall through to the sign-off
                            // check.
                            resPlusOrder.OrderStateKey = "WaitShipment";
                            resPlusOrder.OrderStateName = " 待发货";
                        }
                        // 待收货
                        else if (resPlusOrder.ExpressState == (int)ExpressStatus.Wait_Signedfor)
                        {
                            resPlusOrder.OrderStateKey = "Waitcomplete";
                            resPlusOrder.OrderStateName = " 待收货";
                        }
                        break;
                    case (int)EnumOrderStatus.Yes_Complete:
                        resPlusOrder.OrderStateKey = "IsComplete";
                        resPlusOrder.OrderStateName = "已完成";
                        break;
                    case (int)EnumOrderStatus.Yes_Cancel:
                        resPlusOrder.OrderStateKey = "IsCancel";
                        resPlusOrder.OrderStateName = "已取消";
                        break;
                    default:
                        break;
                }
                //  由于价格设置问题，无价格订单显示已失效
                if ((resPlusOrder.EnabledMark == (int)Learun.Util.Enabled.No && resPlusOrder.OrderState != (int)EnumOrderStatus.Yes_Cancel) || (resPlusOrder.OrderCloseTime <= 0 && resPlusOrder.OrderState == (int)EnumOrderStatus.Wait_Confirm))
                {
                    // Invalidation runs last among the status steps, so it wins over the switch;
                    // it also disables the row, which brings it under the buy-again check below.
                    resPlusOrder.OrderStateKey = "IsInvalid";
                    resPlusOrder.OrderStateName = "已失效";
                    resPlusOrder.EnabledMark = (int)Learun.Util.Enabled.No;
                }

                //重新购买判断
                if (resPlusOrder.EnabledMark == (int)Learun.Util.Enabled.No && resPlusOrder.CreateDate != null)
                {
                    // Eight days are added to CreateDate and compared with the local clock; once
                    // that moment passes, a disabled row gets no buy-again offer.
                    DateTime 有效期 = resPlusOrder.CreateDate.ToDate().AddDays(8);
                    if (有效期 > DateTime.Now)
                    {
                        resPlusOrder.BuyAgainMark = (int)EnumBuyAgain.Yes;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, under the method name, and the row is
                // still returned with the fields set before the failure.
                Utils.Info("GetOrderListCountdown", ex.Message);
            }

            return resPlusOrder;
        }
        #endregion
    }
}
