/*
 * Converts stored order and order-entry entities, together with lookup lists (clerks, certificate
 * categories, plus-member records, client add-price settings, searched products, gold prices),
 * into the response models used for order lists and order details. Each conversion maps the order,
 * gathers its entries by OrderId, fills fee, price and weight fields from the JSON goods and stock
 * snapshots, and attaches clerk and certificate data. It then works out a conversion countdown
 * from configuration values, and derives a status key and name from the order, payment and express
 * states. The two list methods can drop orders whose countdown check fails, while the two detail
 * methods always return the model passed to them by ref. GetGoodsPrice and GetPriceMechanismMark
 * are shared helpers that the detail methods call once per entry. Several methods also write to
 * their input entities, such as appending to GoldTag or editing entry titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单数据转换处理
    /// </summary>
    public static class OrderDataConvert
    {
        /// <summary>
        /// 获取订单数据转换
        /// </summary>
        /// <param name="orderList"></param>
        /// <param name="orderEntryEntities"></param>
        /// <param name="certificateCategories"></param>
        /// <param name="customer"></param>
        /// <param name="clerkConsumerModels"></param>
        /// <param name="expendModel"></param>
        /// <returns></returns>
        public static List<ResOrderListModel> GetResOrderList(IEnumerable<ClientOrderEntity> orderList, IEnumerable<ResOrderEntryModel> orderEntryEntities,
            List<CertificateCategoryEntity> certificateCategories, ClientCustomerMainEntity customer, List<ResClerkConsumerModel> clerkConsumerModels = null, SearchExpendModel expendModel = null)
        {
            // Holds one converted model per kept order. Orders skipped by a `continue` in the
            // countdown branches never reach it, so it can be shorter than orderList.
            List<ResOrderListModel> resOrderLists = new List<ResOrderListModel>();
            foreach (var item in orderList)
            {
                // The mapper copies the order's matching fields into the fresh model first. The
                // fields assigned below then refine or replace those mapped values.
                ResOrderListModel model = new ResOrderListModel();
                // 对象映射
                CommonMethod.Mapper<ResOrderListModel, ClientOrderEntity>(item, ref model);
                //售货员信息
                if (clerkConsumerModels.IsNotEmptyList())
                {
                    // Clerks are matched by OrderId in this method. If several share an order, the
                    // first one wins. With no match, ClerkConsumerModel keeps whatever value the
                    // mapping gave it.
                    var clergyConsumer = clerkConsumerModels.Where(t => t.OrderId == item.OrderId).FirstOrDefault();
                    if (clergyConsumer.IsNotEmpty())
                    {
                        model.ClerkConsumerModel = clergyConsumer;
                    }
                }

                // The Where filter below scans the whole orderEntryEntities sequence once for
                // every order. Entries whose OrderId matches no order are never returned.
                var orderEntryList = new List<ResOrderEntryModel>();
                //添加订单明细对象
                foreach (var orderEntry in orderEntryEntities.Where(t => t.OrderId == item.OrderId))
                {
                    // The goods snapshot is stored as JSON on the entry. Only its GoldTypeId is
                    // used here, to decide whether the purity label is shortened.
                    var goodsInfo = orderEntry.GoodsJson.ToObject<ProductMainEntity>();
                    // The shortening applies only when the caller passes an expendModel with
                    // Four9ToThree9Mark set to true, and the goods gold type equals
                    // GoldTypeId9999. A missing expendModel leaves the text unchanged.
                    if (expendModel != null && expendModel.Four9ToThree9Mark == true && goodsInfo.GoldTypeId == EnumGoldType.GoldTypeId9999)
                    {
                        // For example, a title containing "足金999.9" becomes "足金999". The entry is
                        // assigned properties inside foreach, so it is a reference type, and this
                        // edit also changes the object in the caller's sequence.
                        orderEntry.Title = orderEntry.Title.Replace("足金999.9", "足金999");
                        orderEntry.Parameters = orderEntry.Parameters.Replace("足金999.9", "足金999");
                    }
                    orderEntryList.Add(orderEntry);
                }
                // ToList copies the built list, so model.OrderEntry does not share the local list
                // instance.
                model.OrderEntry = orderEntryList.ToList();

                //订单订单凭证
                var orderCertificates = certificateCategories.Where(x => x.CertificateCategoryId == item.CertificateId).FirstOrDefault();
                // A certificate is attached only when the order's CertificateId matches a
                // category's CertificateCategoryId. CategoryId reads GoldMark.Value, so the
                // matched category must have GoldMark set.
                if (orderCertificates != null)
                {
                    model.Certificate = new CertificateEntity()
                    {
                        CertificateId = orderCertificates.CertificateCategoryId,
                        CategoryId = orderCertificates.GoldMark.Value,
                        LogoUrl = orderCertificates.LogoUrl,
                        Title = orderCertificates.CertificateName
                    };
                }

                // A fixed label that is inserted into the conversion message text below.
                var pay_down = "平台";
                //转换
                if (item.OrderState == 1 && item.PaymentState == 1)
                {
                    // A countdown is built only for enabled orders. A disabled state-1 order skips
                    // it and is marked invalid by the check at the end of the loop.
                    if (item.EnabledMark == 1)
                    {
                        // Start and end are read as hours of the day, because they are later
                        // passed to AddHours. The limit converts the configured hours into
                        // minutes, so a setting of 2 gives 120.
                        var start = Config.GetValue("OrderCloseStartTime").ToDouble();
                        var end = Config.GetValue("OrderCloseEndTime").ToDouble();
                        var limitMinutes = Config.GetValue("ConversionOrderTime").ToDouble() * 60;
                        RtCountdown rtCountdown = Utils.CheckCountdown_20210521(item.CreateDate.Value, limitMinutes, start, end, 2);
                        // CheckCountdown_20210521 receives the creation time, the limit in minutes
                        // and the daily window. When it returns Mark 1, the order is left out of
                        // the result entirely.
                        if (rtCountdown.Mark == 1)
                        {
                            continue;
                        }
                        // Converts the remaining minutes into whole seconds. For example, 12.5
                        // minutes gives 750, and 0.0125 minutes gives 0.75, which rounds up to 1.
                        model.OrderCloseTime = Math.Round(rtCountdown.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero); //结束秒数
                        model.OrderCloseMark = 1;
                        model.OrderCloseStartTime = start.ToString();
                        model.OrderCloseEndTime = end.ToString();
                        if (model.OrderCloseMark == 1)
                        {
                            // Formats the window as clock times for today. A start of 9 gives
                            // 09:00:00. An end of 22 minus one millisecond is 21:59:59.999, which
                            // ToLongTimeString shows as 21:59:59 in a culture-dependent format.
                            model.OrderCloseStartTime = DateTime.Now.Date.AddHours(Config.GetValue("OrderCloseStartTime").ToDouble()).ToLongTimeString();
                            model.OrderCloseEndTime = DateTime.Now.Date.AddHours(Config.GetValue("OrderCloseEndTime").ToDouble()).AddMilliseconds(-1).ToLongTimeString();
                        }

                        // This message embeds the raw configured hours string, not the minute
                        // count computed above.
                        model.ConversionOrderTime = "请在" + Config.GetValue("ConversionOrderTime") + "小时内点击“" + pay_down + "下单”转单";
                    }
                }
                else if (item.OrderState == 1 && item.PaymentState == 3 && item.PaymentNo.IsNotEmpty())
                {
                    // This branch covers orders in OrderState 1 with PaymentState 3 and a payment
                    // number. It uses a fixed limit of 1440 minutes, which is the 24 hours stated
                    // in its message.
                    if (item.EnabledMark == 1)
                    {//小于24小时订单有效
                        var start = Config.GetValue("OrderCloseStartTime").ToDouble();
                        var end = Config.GetValue("OrderCloseEndTime").ToDouble();
                        var limitMinutes = 1440;
                        // The empty-date check comes before the parse below, so an order with no
                        // CreateDate is skipped instead of being parsed.
                        if (item.CreateDate.IsEmpty())
                        {
                            continue;
                        }

                        // Parses the mapped string form of CreateDate instead of item.CreateDate.
                        // This relies on the mapped string being readable by DateTime.Parse under
                        // the current culture.
                        RtCountdown rtCountdown = Utils.CheckCountdown_20210521(System.DateTime.Parse(model.CreateDate), limitMinutes, start, end, 2);
                        if (rtCountdown.Mark == 1)
                        {
                            continue;
                        }
                        model.OrderCloseTime = Math.Round(rtCountdown.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);  //结束秒数
                        model.OrderCloseMark = 1;
                        model.OrderCloseStartTime = start.ToString();
                        model.OrderCloseEndTime = end.ToString();
                        if (model.OrderCloseMark == 1)
                        {
                            model.OrderCloseStartTime = DateTime.Now.Date.AddHours(Config.GetValue("OrderCloseStartTime").ToDouble()).ToLongTimeString();
                            model.OrderCloseEndTime = DateTime.Now.Date.AddHours(Config.GetValue("OrderCloseEndTime").ToDouble()).AddMilliseconds(-1).ToLongTimeString();
                        }

                        model.ConversionOrderTime = "请在24小时内点击“" + pay_down + "下单”转单";
                    }
                }
                // Both message fields carry the same text. When neither countdown branch ran, this
                // copies whatever ConversionOrderTime held after the mapping.
                model.PayMentOrderTime = model.ConversionOrderTime;
                //转换
                switch (model.OrderState)
                {
                    // The status is derived from the mapped model's OrderState, PaymentState and
                    // ExpressState. A state-2 order that matches none of the sub-cases keeps its
                    // mapped key and name.
                    case (int)OrderStateEnum.OrderState1:
                        model.OrderStateKey = "WaitConfirm"; //待确认
                        model.OrderStateName = " 待确认";
                        break;
                    case (int)OrderStateEnum.OrderState2:
                        // The unpaid check comes first, so an unpaid state-2 order is shown as
                        // awaiting payment and never reaches the shipping checks.
                        if (model.PaymentState == (int)PayStatusEnum.PayStateWaitPayment)
                        {
                            model.OrderStateKey = "WaitPayment"; //待付款
                            model.OrderStateName = " 待付款";
                        }
                        else if (model.ExpressState == (int)PayMentStatusEnum.ExpressStateWaitSh && model.PaymentState == (int)PayStatusEnum.PayStateIsPaid)
                        {
                            model.OrderStateKey = "WaitShipment"; //待发货
                            model.OrderStateName = " 待发货";
                        }
                        else if (model.ExpressState == (int)PayMentStatusEnum.ExpressStateIsSh)
                        {
                            model.OrderStateKey = "Waitcomplete"; //待收货
                            model.OrderStateName = " 待收货";
                        }
                        break;
                    case (int)OrderStateEnum.OrderState3:
                        model.OrderStateKey = "IsComplete"; //已完成
                        model.OrderStateName = "已完成";
                        break;
                    case (int)OrderStateEnum.OrderState4:
                        model.OrderStateKey = "IsCancel"; //已取消
                        model.OrderStateName = "已取消";
                        break;
                }
                // 订单失效
                if (model.EnabledMark == 0)
                {
                    // A disabled order overrides any status except cancelled (state 4). So an
                    // order that is both cancelled and disabled still reads as cancelled.
                    if (item.OrderState != 4)
                    {
                        model.OrderStateKey = "IsInvalid"; //已失效
                        model.OrderStateName = "已失效";
                    }
                }
                resOrderLists.Add(model);
            }
            // Returned in the same order as orderList, minus any skipped orders.
            return resOrderLists;
        }

        /// <summary>
        /// 获取订单数据转换
        /// </summary>
        /// <param name="orderList"></param>
        /// <param name="orderEntryTocEntities"></param>
        /// <param name="PlusEntities"></param>
        /// <param name="Certificates"></param>
        /// <param name="clerkConsumerModels"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="Client"></param>
        /// <param name="searchProducts"></param>
        /// <returns></returns>
        public static List<ResPlusOrderListModel> ResToPlusOrderList(IEnumerable<ClientOrderTocEntity> orderList, IEnumerable<ClientOrderEntryTocEntity> orderEntryTocEntities
            , List<CustomerPlusEntity> PlusEntities, List<CertificateCategoryEntity> Certificates, 
            List<ResClerkConsumerModel> clerkConsumerModels, List<ClientAddPriceModel> ClientAddPriceList = null,  RequestHead<ClientEntity> Client = null, List<SearchProductMainModel> searchProducts = null)
        {
            // Holds the converted list models. Orders dropped by the countdown rules below are
            // absent from it.
            List<ResPlusOrderListModel> resOrderLists = new List<ResPlusOrderListModel>();
            // Any exception from the lookups, JSON parsing or countdown checks is rethrown
            // unchanged to the caller by the catch below.
            try
            {
                // 判断是否授权微信支付
                var rlt = new ZJCommonInfo(Client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "WxPayMark" }, null);
                // The WeChat-pay authorisation flag is fetched once per call and applied to every
                // order in the loop. It only affects how state-1 orders are labelled.
                var wxPayMark = rlt.Data.ToBool();
                // 当前AppId
                var AppIdwx = StoreCommon.GetCurrAppId(Client);
                // Each order is built independently. Running totals such as goldTotal and
                // orderTotalCertificatePrice are reset for every order.
                foreach (var item in orderList)
                {
                    // The fields below are assigned before the mapper call. Any field the mapper
                    // also writes ends up with the mapped value.
                    ResPlusOrderListModel model = new ResPlusOrderListModel();
                    model.CustomerId = item.CustomerId;
                    // Null defaults differ by field. CommentState, DistributionState and
                    // ExpressState fall back to 1, while OrderState and PaymentState fall back to
                    // 0.
                    model.CommentMark = item.CommentState ?? 1;
                    // AcceptType is forced to 0 whenever the order has no accept address, whatever
                    // AcceptType holds.
                    model.AcceptType = item.AcceptAddress == null ? 0 : item.AcceptType.ToInt();
                    model.DistributionState = item.DistributionState ?? 1;
                    model.ExpressState = item.ExpressState ?? 1;
                    // The nullable decimal is converted to double through its string form. A null
                    // value becomes 0.
                    model.GoldPrice = item.GoldPrice == null ? 0 : double.Parse(item.GoldPrice.ToString());
                    model.OrderFrom = item.OrderFrom.IsEmpty() ? "来自" + item.AcceptName + "的订单" : model.OrderFrom;
                    model.OrderId = item.OrderId;
                    model.OrderNo = item.OrderNo;
                    model.OrderState = item.OrderState ?? 0;
                    model.PaymentState = item.PaymentState ?? 0;
                    model.TotalGoldWeight = item.TotalGoldWeight == null ? 0 : double.Parse(item.TotalGoldWeight.ToString());
                    model.TotalQuantity = item.TotalQuantity == null ? 0 : double.Parse(item.TotalQuantity.ToString());
                    // EnabledMark becomes a double, and null becomes 0. That is why the invalid
                    // check later compares it with 0.0, and why a null flag on a non-cancelled
                    // order ends up marked invalid.
                    model.EnabledMark = item.EnabledMark == null ? 0 : (double)item.EnabledMark;
                    model.Description = item.Description;
                    // The decimal total is rounded to two places away from zero before conversion.
                    // For example, 123.455 becomes 123.46.
                    model.TotalSellPrice = item.TotalSellPrice == null ? 0 : double.Parse(Math.Round(item.TotalSellPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                    model.OrderMessage = item.OrderMessage;
                    // CreateDate is kept as a string here. The paid-order countdown branch parses
                    // it back into a DateTime.
                    model.CreateDate = item.CreateDate.ToDateTimeString();
                    model.ConfirmDate = item.ConfirmDate.ToDateTimeString();
                    model.OpenId = item.UniqueId;
                    // Appends the WxPayMark marker when the order was paid by "微信支付" with a
                    // payment number. A tag of "A" becomes "A,[WxPayMark]", and an empty tag
                    // becomes "[WxPayMark]". Because item itself is changed, converting the same
                    // entity again appends the marker a second time.
                    if (item.PaymentNo.IsNotEmpty() && item.PaymentMode.IsNotEmpty() && item.PaymentMode == "微信支付")
                    {
                        item.GoldTag += (item.GoldTag.IsNotEmpty() ? "," : "") + "[WxPayMark]";
                    }
                    // Tags exposes the order's tag string, including any WxPayMark marker just
                    // added.
                    model.Tags = item.GoldTag;

                    //对象映射
                    CommonMethod.Mapper<ResPlusOrderListModel, ClientOrderTocEntity>(item, ref model);

                    //订单明细数据
                    var orderEntryList = new List<ResPlusOrderEntityModel>();
                    // These are the order's entries, matched by OrderId. All of them feed the
                    // totals, even though only three are shown later.
                    var entrylist = orderEntryTocEntities.Where(t => t.OrderId == item.OrderId);
                    // This sums each entry's CertificatePrice without multiplying by quantity.
                    // Only whether the sum is zero is used, to clear the certificate ids.
                    decimal orderTotalCertificatePrice = 0;

                    // This adds up the rounded weights of gold-bar-category entries. A total of 1
                    // or more shortens the countdown limit to 30 minutes.
                    double goldTotal = 0;
                    foreach (var orderEntry in entrylist)
                    {
                        // The entry is mapped first, and the explicit assignments below then
                        // override the mapped fields.
                        ResPlusOrderEntityModel entity = new ResPlusOrderEntityModel();
                        // 对象映射
                        CommonMethod.Mapper<ResPlusOrderEntityModel, ClientOrderEntryTocEntity>(orderEntry, ref entity);
                        // The image URL is built from the configured aliossUrl prefix, the stored
                        // path and the size suffix OssImage.i500.
                        entity.GoodsImg = Config.GetValue("aliossUrl") + entity.GoodsImg + OssImage.i500;
                        // Prices are rounded to two places and exposed as strings, with null
                        // giving "0". A null Quantity gives "1" here.
                        entity.CostPrice = orderEntry.CostPrice == null ? "0" : (Math.Round(orderEntry.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero)).ToString();
                        entity.GoodsId = orderEntry.GoodsId;
                        entity.GoodsNo = orderEntry.GoodsNo;
                        entity.Parameters = orderEntry.Parameters;
                        entity.Quantity = orderEntry.Quantity == null ? "1" : orderEntry.Quantity.ToString();
                        entity.SellPrice = orderEntry.SellPrice == null ? "0" : (Math.Round(orderEntry.SellPrice.ToDouble(), 2, MidpointRounding.AwayFromZero)).ToString();
                        entity.Title = orderEntry.Title;
                        // A null or empty AddFee gives 0.00. Otherwise the value is rounded to two
                        // places away from zero.
                        entity.AddFee = orderEntry.AddFee.IsEmpty() ? 0.00 : Convert.ToDouble(Math.Round(orderEntry.AddFee.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString());
                        // The goods snapshot parsed here drives the price-mechanism, category and
                        // fee logic for the rest of this entry.
                        var goodsInfo = orderEntry.GoodsJson.ToObject<ProductMainEntity>();//商品信息

                        var fee = orderEntry.Fee.ToDouble();
                        var addfee = orderEntry.AddFee.ToDouble();
                        // Mall-specific title and weight handling runs only when a client header
                        // is present and the current app id equals 2.
                        if (Client.IsNotEmpty() && AppIdwx == 2)
                        {
                            #region 设置Title和Parameters
                            // Here the purity shortening is triggered by the [Four9ToThree9Mark]
                            // tag on the order's GoldTag, not by a request flag. It applies only
                            // to goods with gold type 9999.
                            if (item.GoldTag?.Contains("[Four9ToThree9Mark]") == true && goodsInfo.GoldTypeId == EnumGoldType.GoldTypeId9999)
                            {
                                entity.Title = entity.Title.Replace("足金999.9", "足金999");
                                entity.Parameters = entity.Parameters.Replace("足金999.9", "足金999");
                            }
                            #endregion
                            #region 商城价格处理
                            var comparePriceAddId = "";
                            // Goods whose category item (compared in upper case) is
                            // CategoryItemIdTZJT are looked up by that category item. All other
                            // goods are looked up by their gold type.
                            if (goodsInfo.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                            {
                                comparePriceAddId = OwnDataConvert.GetClientAddPriceId(goodsInfo.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                            }
                            else
                            {
                                comparePriceAddId = OwnDataConvert.GetClientAddPriceId(goodsInfo.PriceMechanismId, goodsInfo.GoldTypeId, "");
                            }
                            // Takes the first client price entry whose PriceAddId equals the
                            // computed id. A null list or no match leaves clientPrice and
                            // shopSetting null, so the weight below is kept.
                            var clientPrice = ClientAddPriceList?.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                            var shopSetting = clientPrice?.ShopSearchSetting;
                            var goldWeight = entity.GoldWeight.ToDouble();
                            // AccessoryFeePrice is recomputed from the entry's weight, its mapped
                            // accessory fee and the client price entry, which may be null.
                            entity.AccessoryFeePrice = OwnDataConvert.GetMallAccessoryFeePrice(goldWeight, entity.AccessoryFeePrice, clientPrice);
                            // The weight is hidden in two cases. The first is when
                            // AddPriceCategory is 1 or 2 and GoldWeightShopMark is 0. The second
                            // is when AddPriceCategory is 3 and either the weight is at most
                            // GroupGoldWeight, or it is above it with GoldWeightShopMark 0. For
                            // example, with a threshold of 10, a weight of 8 is always hidden,
                            // while 12 with mark 1 is kept.
                            if ((shopSetting != null && (shopSetting.AddPriceCategory == 1 || shopSetting.AddPriceCategory == 2) && shopSetting.GoldWeightShopMark == 0)
                                || (shopSetting != null && shopSetting.AddPriceCategory == 3 && ((goldWeight <= shopSetting.GroupGoldWeight) || goldWeight > shopSetting.GroupGoldWeight && shopSetting.GoldWeightShopMark == 0)))
                            {
                                entity.GoldWeight = "0";//总部模式展示重量为0;
                            }
                            #endregion
                        }

                        // 克重保留3位小数
                        var goldWeight1 = Math.Round(orderEntry.GoldWeight.ToDouble(), 3, MidpointRounding.AwayFromZero);
                        // Only gold-bar-category goods count toward goldTotal.
                        if (goodsInfo.CategoryId == EnumCategoryId.GoldTypeIdJT)
                        {
                            goldTotal += goldWeight1;
                        }
                        fee = goodsInfo.SaleFeePrice.ToDouble();
                        addfee = goodsInfo.SaleOtherFeePrice.ToDouble();
                        // When the stock snapshot is present, its sale fee and other fee take
                        // precedence over the goods snapshot's values. These values feed FeeStr
                        // and AddFeeStr.
                        var stockinfo = orderEntry.StockJson.ToObject<StockEntity>();
                        if (stockinfo != null)
                        {
                            fee = stockinfo.SaleFeePrice.ToDouble();
                            addfee = stockinfo.SaleOtherFeePrice.ToDouble();
                        }
                        else
                        {
                            fee = goodsInfo.SaleFeePrice.ToDouble();
                            addfee = goodsInfo.SaleOtherFeePrice.ToDouble();
                        }
                        // When AddFeeName is empty, the fee label falls back to "精品工费".
                        entity.ProcessFeeName = orderEntry.AddFeeName.IsEmpty() ? "精品工费" : orderEntry.AddFeeName;

                        entity.WorkFee = orderEntry.WorkFee.ToDouble();
                        // Profit is the sell price minus the cost price, rounded to two places.
                        // For example, 1580.00 minus 1520.50 gives 59.50.
                        entity.ProfitPrice = Math.Round(orderEntry.SellPrice.ToDouble() - orderEntry.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero);
                        entity.Fee = double.Parse(Math.Round(orderEntry.Fee.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString());
                        entity.ShowFeeMark = 1;
                        // Tags come from the searched product whose ProductId equals the entry's
                        // GoodsId, when such a product exists.
                        if (searchProducts.IsNotEmptyList())
                        {
                            var prod = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);
                            if (prod != null)
                            {
                                entity.Tags = TjCommon.GetTagNames(prod.TagsStr);
                            }
                        }
                        // This guarantees Tags is never null, so the response always carries a
                        // list, empty when no product matched.
                        if (entity.Tags == null)
                        {
                            entity.Tags = new List<NormalTag>();
                        }
                        entity.MainStoneMark = goodsInfo.MainStoneMark.ToInt();
                        // The special mark, the fee display strings and the price mechanism type
                        // are all derived from the goods' PriceMechanismId through ConvertMethod.
                        entity.SpecialMark = ConvertMethod.GetSpecialMark(goodsInfo.PriceMechanismId, goodsInfo.SpecialMark);
                        entity.FeeStr = ConvertMethod.GetFeeStr(goodsInfo.PriceMechanismId, fee, 2, 1, goodsInfo.SaleFeePriceUnit.ToInt());
                        entity.AddFeeStr = ConvertMethod.GetAddFeeStr(goodsInfo.PriceMechanismId, addfee, 2, 1, goodsInfo.SaleOtherFeePriceUnit.ToInt());

                        // A null certificate price counts as zero toward the order's certificate
                        // total.
                        decimal temp = orderEntry.CertificatePrice == null ? decimal.Zero : (decimal)orderEntry.CertificatePrice;
                        orderTotalCertificatePrice += temp;
                        // SizeStr is taken from the stock snapshot only when the snapshot exists
                        // and its size is not "0". Otherwise the mapped value stays.
                        if (orderEntry.StockJson.IsNotEmpty() && stockinfo != null)
                        {
                            if (stockinfo.SizeStr != "0")
                            {
                                entity.SizeStr = stockinfo.SizeStr;
                            }
                        }
                        entity.PriceMechanismType = ConvertMethod.GetPriceMechanismType(goodsInfo.PriceMechanismId);
                        orderEntryList.Add(entity);
                    }
                    // Only the first three entries are returned. An order with five entries shows
                    // three, while goldTotal and the certificate total still include all five.
                    model.OrderEntry = orderEntryList.Take(3).ToList();
                    model.OrderCategory = item.OrderCategory.ToInt();
                    // Profit is computed from the order-level totals, rounded to two places, and
                    // does not depend on the entries.
                    model.TotalProfitPrice = Math.Round((item.TotalSellPrice.ToDouble() - item.TotalCostPrice.ToDouble()), 2, MidpointRounding.AwayFromZero);
                    // A null or zero coupon total fails this comparison, so the mapped value is
                    // left in place.
                    if (item.TotalCouponPrice > decimal.Zero)
                    {
                        model.TotalCouponPrice = item.TotalCouponPrice.Value;
                    }
                    // The certificate comes from the customer's plus record. It is looked up only
                    // when certificate categories were supplied, and it uses the first plus record
                    // for the customer.
                    if (Certificates.IsNotEmptyList())
                    {
                        var plus = PlusEntities.Where(t => t.CustomerId == item.CustomerId).FirstOrDefault();
                        if (plus != null && plus.PlusCertificateId.IsNotEmpty())
                        {
                            var plusCertificate = Certificates.Where(t => t.CertificateCategoryId == plus.PlusCertificateId).FirstOrDefault();
                            // Both ids receive the same CertificateCategoryId. They become empty
                            // when the referenced category is missing or has no id.
                            model.CertificateCategoryId = plusCertificate == null || plusCertificate.CertificateCategoryId.IsEmpty() ? "" : plusCertificate.CertificateCategoryId;
                            model.CertificateId = plusCertificate == null || plusCertificate.CertificateCategoryId.IsEmpty() ? "" : plusCertificate.CertificateCategoryId;
                        }
                    }
                    //售货员信息
                    if (clerkConsumerModels.IsNotEmptyList())
                    {
                        // In the list and detail methods, clerks are matched by OpenId against the
                        // order's UniqueId.
                        var clergyConsumer = clerkConsumerModels.Where(t => t.OpenId == item.UniqueId).FirstOrDefault();
                        if (clergyConsumer.IsNotEmpty())
                        {
                            model.ClerkConsumerModel = clergyConsumer;
                        }
                    }
                    // When no clerk matched and the order has an OrderFrom but no UniqueId, a
                    // placeholder clerk is created with an empty OpenId, and the OrderFrom text is
                    // used as its contact.
                    if (model.ClerkConsumerModel.IsEmpty() && model.OrderFrom.IsNotEmpty()
                        && item.UniqueId.IsEmpty())
                    {
                        model.ClerkConsumerModel = new ResClerkConsumerModel()
                        {
                            OpenId = "",
                            Contact = model.OrderFrom
                        };
                    }
                    // When no entry carried a certificate price, the certificate ids are cleared,
                    // overriding anything set from the plus record above.
                    if (orderTotalCertificatePrice == decimal.Zero)
                    {
                        model.CertificateCategoryId = "";
                        model.CertificateId = "";
                    }
                    //转换订单倒计时
                    var pay_down = "平台";
                    // 获取下单倒计时
                    var start = Config.GetValue("OrderCloseStartTime").ToDouble();
                    var end = Config.GetValue("OrderCloseEndTime").ToDouble();
                    // The configured hours become minutes, so 2 gives 120. A gold-bar total of at
                    // least 1 replaces this with 30.
                    var limitMinutes = Config.GetValue("ConversionOrderTime").ToDouble() * 60;
                    if (goldTotal >= 1)
                    {
                        // 金条单减为30分钟
                        limitMinutes = 30;
                    }
                    // The first countdown branch takes enabled state-1 orders that are unpaid, or
                    // that contain at least 1 unit of gold-bar weight. A paid gold-bar order
                    // therefore also gets the 30-minute countdown.
                    if ((item.PaymentState == (int)PayStatusEnum.PayStateWaitPayment || goldTotal >= 1)
                        && item.OrderState == (int)OrderStateEnum.OrderState1 && item.EnabledMark == 1)
                    {
                        // This branch reads CreateDate.Value directly, so it expects the order's
                        // creation date to be set.
                        var rt = Utils.CheckCountdown_20210521(item.CreateDate.Value, limitMinutes, start, end, 2);
                        // Mark 1 drops the order only when there is no client, or the client's
                        // AppId is "22" or "23". Other callers keep the order, and its countdown
                        // values are still written. Client.IsEmpty is tested first, so AppId is
                        // read only when a client is present.
                        if (rt.Mark == 1 && (Client.IsEmpty() || new[] { "22", "23" }.Contains(Client.AppId)))
                        {
                            continue;
                        }
                        // Converts the remaining minutes into whole seconds, rounding halves away
                        // from zero.
                        model.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);  //结束秒数
                        model.OrderCloseMark = 1;
                        model.OrderCloseStartTime = start.ToString();
                        model.OrderCloseEndTime = end.ToString();
                        if (model.OrderCloseMark == 1)
                        {
                            model.OrderCloseStartTime = DateTime.Now.Date.AddHours(start).ToLongTimeString();
                            model.OrderCloseEndTime = DateTime.Now.Date.AddHours(end).AddMilliseconds(-1).ToLongTimeString();
                        }
                    }
                    else if (item.OrderState == (int)OrderStateEnum.OrderState1
                        && item.PaymentState == (int)PayStatusEnum.PayStateIsPaid
                        && item.PaymentNo.IsNotEmpty() && item.EnabledMark == 1)
                    {
                        // 转单时间1天
                        limitMinutes = 1440;
                        //处理时间
                        if (item.CreateDate.IsEmpty())
                        {
                            // A paid order without a creation date is dropped before the string
                            // date below is parsed.
                            continue;
                        }
                        // Parses the string CreateDate set earlier, using a fixed 1440-minute
                        // limit.
                        var rt = Utils.CheckCountdown_20210521(DateTime.Parse(model.CreateDate), limitMinutes, start, end, 2);
                        if (rt.Mark == 1)
                        {
                            continue;
                        }
                        model.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);  //结束秒数
                        model.OrderCloseMark = 1;
                        model.OrderCloseStartTime = start.ToString();
                        model.OrderCloseEndTime = end.ToString();
                        if (model.OrderCloseMark == 1)
                        {
                            model.OrderCloseStartTime = DateTime.Now.Date.AddHours(start).ToLongTimeString();
                            model.OrderCloseEndTime = DateTime.Now.Date.AddHours(end).AddMilliseconds(-1).ToLongTimeString();
                        }
                    }
                    else if (Client.IsEmpty() || new[] { "22", "23" }.Contains(Client.AppId))
                    {
                        // For callers with no client, or with AppId "22" or "23", any order
                        // outside both countdown branches is dropped. Only enabled state-1 orders
                        // that passed a countdown branch reach their list.
                        continue;
                    }
                    // The message states the limit in minutes: "请在120分钟内…" for a 2-hour setting,
                    // 30 for gold-bar orders and 1440 for paid orders.
                    model.ConversionOrderTime = string.Format("请在{0}分钟内点击“{1}下单”转单", limitMinutes, pay_down);
                    model.PayMentOrderTime = model.ConversionOrderTime;
                    #region 判断状态
                    //转换订单状态
                    switch (model.OrderState)
                    {
                        case (int)OrderStateEnum.OrderState1:
                            model.OrderStateKey = "WaitConfirm"; //待确认
                            model.OrderStateName = " 待确认";
                            // A state-1 order is relabelled as awaiting payment only when WeChat
                            // pay is authorised, the order is unpaid and the current app id is 2.
                            // Otherwise it stays as awaiting confirmation.
                            if (wxPayMark)
                            {
                                if (model.PaymentState != (int)PayStatusEnum.PayStateIsPaid && AppIdwx == 2)
                                {
                                    model.OrderStateKey = "WaitPayment"; //待付款
                                    model.OrderStateName = " 待付款";
                                }
                            }
                            break;
                        case (int)OrderStateEnum.OrderState2:
                            // A state-2 order shows as awaiting shipment when it is paid and not
                            // yet shipped, and as awaiting receipt once shipped. Any other
                            // combination keeps its mapped key.
                            if (model.ExpressState == (int)PayMentStatusEnum.ExpressStateWaitSh &&
                                model.PaymentState == (int)PayStatusEnum.PayStateIsPaid)
                            {
                                model.OrderStateKey = "WaitShipment"; //待发货
                                model.OrderStateName = " 待发货";
                            }
                            else if (model.ExpressState == (int)PayMentStatusEnum.ExpressStateIsSh)
                            {
                                model.OrderStateKey = "Waitcomplete"; //待收货
                                model.OrderStateName = " 待收货";
                            }
                            break;
                        case (int)OrderStateEnum.OrderState3:
                            model.OrderStateKey = "IsComplete"; //已完成
                            model.OrderStateName = "已完成";
                            break;
                        case (int)OrderStateEnum.OrderState4:
                            model.OrderStateKey = "IsCancel"; //已取消
                            model.OrderStateName = "已取消";
                            break;
                    }

                    // 订单失效
                    if (model.EnabledMark == 0.0 && item.OrderState != (int)OrderStateEnum.OrderState4
                        || model.OrderCloseTime <= 0 && item.OrderState == (int)OrderStateEnum.OrderState1)
                    {
                        // Because && binds tighter than ||, the order is marked invalid in two
                        // cases. One is a disabled order that is not cancelled. The other is a
                        // state-1 order whose close time is zero or less, which also covers a
                        // state-1 order that never had a countdown set. EnabledMark is then forced
                        // to 0.
                        model.OrderStateKey = "IsInvalid"; //已失效
                        model.OrderStateName = "已失效";
                        model.EnabledMark = 0;
                    }
                    #endregion


                    // Orders reach the list only after passing every skip rule above.
                    resOrderLists.Add(model);
                }
            }
            catch (Exception)
            {
                //报错交调用方处理
                throw;
            }

            // The list keeps the input order of orderList.
            return resOrderLists;
        }

        /// <summary>
        /// 获取订单详情数据
        /// </summary>
        /// <param name="order"></param>
        /// <param name="orderEntryList"></param>
        /// <param name="Certificate"></param>
        /// <param name="winGoldPriceList"></param>
        /// <param name="resClerkConsumerModels"></param>
        /// <param name="resOrderEntry"></param>
        /// <returns></returns>
        public static ResPlusOrderEntry ResToPlusOrderEntry(ClientOrderTocEntity order,
           IEnumerable<ClientOrderEntryTocEntity> orderEntryList, CertificateCategoryEntity Certificate, List<ResGetGoldPrice> winGoldPriceList, List<ResClerkConsumerModel> resClerkConsumerModels, ref ResPlusOrderEntry resOrderEntry)
        {
            // 对象映射
            CommonMethod.Mapper(order, ref resOrderEntry);
            // As in the list method, the order entity's GoldTag is changed in place when the order
            // was paid by WeChat pay.
            if (order.PaymentNo.IsNotEmpty() && order.PaymentMode.IsNotEmpty() && order.PaymentMode == "微信支付")
            {
                order.GoldTag += (order.GoldTag.IsNotEmpty() ? "," : "") + "[WxPayMark]";
            }
            resOrderEntry.Tags = order.GoldTag;

            //订单联系人对象添加

            OutAccept accept = new OutAccept()
            {
                AcceptAddress = order.AcceptAddress,
                AcceptCity = order.AcceptCity,
                AcceptCounty = order.AcceptCounty,
                AcceptMobile = order.AcceptMobile,
                AcceptName = order.AcceptName,
                AcceptProvince = order.AcceptProvince,
                AcceptStreet = order.AcceptStreet
            };
            // The accept address is copied field by field into its own nested object.
            resOrderEntry.Accept = accept;
            resOrderEntry.CommentDate = CommonMethod.DateToString(order.CommentDate);
            // A null comment state defaults to 0 here, while the list method uses 1.
            resOrderEntry.CommentMark = order.CommentState ?? 0;
            resOrderEntry.CommentStar = order.CommentStar ?? 0;
            // orderEntry is replaced with each new model inside the loop, so every entry written
            // below is the model just created.
            PlusOrderEntry orderEntry = new PlusOrderEntry();
            var entryList = new List<PlusOrderEntry>();
            double goldTotal = 0;
            // The shop's extra fee is used as an entry's Fee whenever that entry has no Fee of its
            // own.
            var ShopAddFee = order.ShopAddFee ?? decimal.Zero; // 邮费;
            foreach (var item in orderEntryList)
            {
                //添加明细对象
                PlusOrderEntry model = new PlusOrderEntry();
                model.AddFee = item.AddFee.ToDoubleByParam(2);
                model.Barcode = item.Barcode;
                model.CostPrice = item.CostPrice.ToDoubleByParam(2);
                model.DiscountedPrice = item.DiscountedPrice.ToDoubleByParam(2);
                model.GoldWeight = item.GoldWeight.ToDoubleByParam(3);
                model.GoodsId = item.GoodsId;
                // The image URL combines the configured aliossUrl prefix, the stored path and the
                // i500 size suffix.
                model.GoodsImg = Config.GetValue("aliossUrl") + item.GoodsImg + OssImage.i500;
                model.GoodsNo = item.GoodsNo;
                model.OrderEntryId = item.OrderEntryId;
                // A null quantity becomes 0, so such an entry adds nothing to the
                // quantity-weighted totals below.
                model.Quantity = item.Quantity ?? 0;
                model.SellPrice = item.SellPrice.ToDoubleByParam(2);
                model.Title = item.Title;
                model.Parameters = item.Parameters;
                orderEntry = model;
                // The stock and goods snapshots are parsed from the entry's stored JSON.
                var stockinfo = item.StockJson.ToObject<StockEntity>();
                var goodsinfo = item.GoodsJson.ToObject<ProductMainEntity>();
                var fee = item.Fee.ToDouble();
                var addfee = item.AddFee.ToDouble();
                fee = goodsinfo.SaleFeePrice.ToDouble(); // 工费
                addfee = goodsinfo.SaleOtherFeePrice.ToDouble();
                // The working weight comes only from the stock snapshot. Without stock it is 0,
                // which makes GoodsPrice 0 and adds nothing to goldTotal.
                var goldWeight = stockinfo == null ? 0 : stockinfo.GoldWeight.ToDouble(3); // 库存重量
                // Only gold-bar-category goods count toward goldTotal, which is passed to the
                // countdown helper.
                if (goodsinfo.CategoryId == EnumCategoryId.GoldTypeIdJT)
                {
                    goldTotal += goldWeight;
                }
                if (stockinfo != null)
                {
                    fee = stockinfo.SaleFeePrice.ToDouble(); // 工费
                    addfee = stockinfo.SaleOtherFeePrice.ToDouble();
                    // When stock exists, the displayed weight is replaced by the stock weight
                    // rounded to three places.
                    orderEntry.GoldWeight = stockinfo.GoldWeight.ToDouble(3);  // 库存重量
                }
                else
                {
                    fee = goodsinfo.SaleFeePrice.ToDouble(); // 工费;
                    addfee = goodsinfo.SaleOtherFeePrice.ToDouble();
                }

                //取基准数据统一转换
                var basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BaseAU");
                // The gold base price is the default. PT950 and PT950B use the platinum base,
                // PT999 uses BasePT999, and AU750 uses the AU750 price. Each matching check
                // replaces the default.
                if (goodsinfo.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || goodsinfo.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                {
                    basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BasePT");
                }
                if (goodsinfo.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                {
                    basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BasePT999");
                }
                if (goodsinfo.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                {
                    basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "AU750");
                }

                // The work fee is taken from the entry. It is later multiplied by quantity into
                // TotalWorkFee.
                orderEntry.WorkFee = item.WorkFee.ToDouble();
                // A present Fee is rounded to one place away from zero, so 12.35 becomes 12.4. A
                // null Fee falls back to the shop's extra fee.
                orderEntry.Fee = item.Fee == null ? ShopAddFee.ToDouble() : Convert.ToDouble(Math.Round(item.Fee.Value, 1, MidpointRounding.AwayFromZero));
                // The goods price is the stock weight multiplied by the chosen base price.
                // GetGoodsPrice returns 0 for the non-jewellery mechanisms.
                orderEntry.GoodsPrice = GetGoodsPrice(goldWeight, basePrice, goodsinfo.PriceMechanismId);
                orderEntry.ProcessFeeName = item.AddFeeName.IsEmpty() ? "精品工费" : item.AddFeeName;
                orderEntry.ProfitPrice = Math.Round(item.SellPrice.ToDouble() - item.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero);
                orderEntry.ShowFeeMark = 1;
                orderEntry.MainStoneMark = goodsinfo.MainStoneMark.ToInt();
                orderEntry.SpecialMark = ConvertMethod.GetSpecialMark(goodsinfo.PriceMechanismId, goodsinfo.SpecialMark);
                // The price mechanism mark is 1 for the listed mechanisms, but it is forced to 0
                // unless the goods' StockShowModel is "1".
                orderEntry.PriceMechanismMark = GetPriceMechanismMark(goodsinfo.PriceMechanismId);
                if (goodsinfo.StockShowModel != "1")
                {
                    orderEntry.PriceMechanismMark = 0;
                }
                //精品工费
                orderEntry.FeeStr = ConvertMethod.GetFeeStr(goodsinfo.PriceMechanismId, fee, 2, 1, goodsinfo.SaleFeePriceUnit.ToInt());
                orderEntry.AddFeeStr = ConvertMethod.GetAddFeeStr(goodsinfo.PriceMechanismId, addfee, 2, 1, goodsinfo.SaleOtherFeePriceUnit.ToInt());
                // The accessory fee shown in GoodsStr is the entry's accessory fee plus its other
                // fee.
                var accessoryFeePrice = item.AccessoryFeePrice.ToDouble() + item.OtherFeePrice.ToDouble();
                // GoodsStr receives the goods price, the work fee, the certificate's GoldMark (0
                // without a certificate) and the combined accessory fee.
                orderEntry.GoodsStr = ConvertMethod.GetGoodsStr(goodsinfo.PriceMechanismId, orderEntry.GoodsPrice, 
                    orderEntry.WorkFee, 0, (Certificate == null ? 0 : Certificate.GoldMark.ToInt()), accessoryFeePrice, 0,0,0);
                // The totals are added onto the values already on the ref model after mapping. For
                // example, a work fee of 20 with quantity 2 adds 40.
                resOrderEntry.TotalWorkFee += orderEntry.WorkFee * orderEntry.Quantity;
                var certificatePricer = item.CertificatePrice.HasValue ? item.CertificatePrice.Value.ToDouble() : 0;
                resOrderEntry.TotalCertificatePrice += certificatePricer * orderEntry.Quantity;
                // The no-stock mark and the price mechanism type both depend only on the goods'
                // PriceMechanismId.
                orderEntry.NoStockMark = ConvertMethod.GetNoStockMark(goodsinfo.PriceMechanismId);
                orderEntry.PriceMechanismType = ConvertMethod.GetPriceMechanismType(goodsinfo.PriceMechanismId);
                if (item.StockJson.IsNotEmpty() && stockinfo != null)
                {
                    if (stockinfo.SizeStr != "0")
                    {
                        orderEntry.SizeStr = stockinfo.SizeStr;
                    }
                }
                entryList.Add(orderEntry);
            }

            // The detail view returns all entries, with no three-entry limit as in the list.
            resOrderEntry.OrderEntry = entryList;

            //转换订单倒计时
            OwnDataConvert.GetOrderCountdown(resOrderEntry, goldTotal, null);

            // Clerk lookup and the placeholder fallback follow the same rules as in the list
            // method.
            if (resClerkConsumerModels.IsNotEmptyList())
            {
                var ers = resClerkConsumerModels.Where(t => t.OpenId == order.UniqueId).FirstOrDefault();
                if (ers.IsNotEmpty())
                {
                    resOrderEntry.ClerkConsumerModel = ers;
                }
            }
            // A placeholder clerk carrying the OrderFrom text is created only when no clerk
            // matched and the order has no UniqueId.
            if (resOrderEntry.ClerkConsumerModel.IsEmpty() && order.OrderFrom.IsNotEmpty()
                && order.UniqueId.IsEmpty())
            {
                resOrderEntry.ClerkConsumerModel = new ResClerkConsumerModel()
                {
                    OpenId = "",
                    Contact = order.OrderFrom
                };
            }
            // Returns the same instance the caller passed by ref, so the caller's variable already
            // holds the result.
            return resOrderEntry;
        }

        /// <summary>
        /// 获取订单详情数据
        /// </summary>
        /// <param name="order"></param>
        /// <param name="orderEntryList"></param>
        /// <param name="Certificate"></param>
        /// <param name="winGoldPriceList"></param>
        /// <param name="resClerkConsumerModels"></param>
        /// <param name="resOrderEntry"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="Client"></param>
        /// <param name="searchProducts"></param>
        /// <returns></returns>
        public static ResPlusOrderModel GetResPlusOrderModel(ClientOrderTocEntity order,
           IEnumerable<ClientOrderEntryTocEntity> orderEntryList, CertificateCategoryEntity Certificate, List<ResGetGoldPrice> winGoldPriceList, List<ResClerkConsumerModel> resClerkConsumerModels, ref ResPlusOrderModel resOrderEntry,
           List<ClientAddPriceModel> ClientAddPriceList = null, RequestHead<ClientEntity> Client = null, List<SearchProductMainModel> searchProducts = null)
        {
            // 对象映射
            CommonMethod.Mapper(order, ref resOrderEntry);
            // 当前AppId
            var AppIdwx = StoreCommon.GetCurrAppId(Client);
            //订单联系人对象添加
            OutAccept accept = new OutAccept()
            {
                AcceptAddress = order.AcceptAddress,
                AcceptCity = order.AcceptCity,
                AcceptCounty = order.AcceptCounty,
                AcceptMobile = order.AcceptMobile,
                AcceptName = order.AcceptName,
                AcceptProvince = order.AcceptProvince,
                AcceptStreet = order.AcceptStreet
            };
            // The accept address is copied into its own nested object.
            resOrderEntry.Accept = accept;
            // OpenId exposes the order's UniqueId. That is the same key used below to match a
            // clerk.
            resOrderEntry.OpenId = order.UniqueId;
            resOrderEntry.OrderCategory = order.OrderCategory;
            resOrderEntry.CommentDate = CommonMethod.DateToString(order.CommentDate);
            resOrderEntry.CommentMark = order.CommentState ?? 0;
            resOrderEntry.CommentStar = order.CommentStar ?? 0;
            // An empty OrderFrom is replaced by a phrase built from the accept name.
            resOrderEntry.OrderFrom = order.OrderFrom.IsEmpty() ? "来自" + order.AcceptName + "的订单" : order.OrderFrom;
            PlusOrderEntry orderEntry = new PlusOrderEntry();
            var entryList = new List<PlusOrderEntry>();
            // Unlike the list method, this total multiplies each entry's certificate price by its
            // quantity. Only a zero result is acted on.
            decimal totalCertificatePrice = decimal.Zero;
            var ShopAddFee = order.ShopAddFee ?? decimal.Zero; // 邮费
            // The WxPayMark marker is appended to the order entity's GoldTag in place, as in the
            // other methods.
            if (order.PaymentNo.IsNotEmpty() && order.PaymentMode.IsNotEmpty() && order.PaymentMode == "微信支付")
            {
                order.GoldTag += (order.GoldTag.IsNotEmpty() ? "," : "") + "[WxPayMark]";
            }
            resOrderEntry.Tags = order.GoldTag;
            double goldTotal = 0;
            foreach (var item in orderEntryList)
            {
                //添加明细对象
                PlusOrderEntry model = new PlusOrderEntry();
                // Nullable decimals are rounded to two places away from zero, with null giving 0.
                // Weight uses three places.
                model.AddFee = item.AddFee == null ? 0 : double.Parse(Math.Round(item.AddFee.Value, 2, MidpointRounding.AwayFromZero).ToString());
                model.Barcode = item.Barcode;
                model.CostPrice = item.CostPrice == null ? 0 : double.Parse(Math.Round(item.CostPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                model.DiscountedPrice = item.DiscountedPrice == null ? 0 : double.Parse(Math.Round(item.DiscountedPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                model.GoldWeight = item.GoldWeight == null ? 0 : double.Parse(Math.Round(item.GoldWeight.Value, 3, MidpointRounding.AwayFromZero).ToString());
                model.GoodsId = item.GoodsId;
                model.GoodsImg = Config.GetValue("aliossUrl") + item.GoodsImg + OssImage.i500;
                model.GoodsNo = item.GoodsNo;
                model.OrderEntryId = item.OrderEntryId;
                model.Title = item.Title;
                model.Parameters = item.Parameters;
                model.Quantity = item.Quantity ?? 0;
                model.SellPrice = item.SellPrice == null ? 0 : double.Parse(Math.Round(item.SellPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                orderEntry = model;
                var stockinfo = item.StockJson.ToObject<StockEntity>();
                var goodsinfo = item.GoodsJson.ToObject<ProductMainEntity>();
                // Fees start from the goods snapshot, and the stock snapshot replaces them when
                // present.
                var fee = goodsinfo.SaleFeePrice.ToDouble(); // 工费
                var addfee = goodsinfo.SaleOtherFeePrice.ToDouble();
                // The working weight comes only from stock, and is 0 without it. It drives the
                // goods price and the gold-bar total.
                var goldWeight = stockinfo == null ? 0 : stockinfo.GoldWeight.ToDouble(3); // 库存重量
                if (stockinfo != null)
                {
                    fee = stockinfo.SaleFeePrice.ToDouble(); // 工费
                    addfee = stockinfo.SaleOtherFeePrice.ToDouble();
                    orderEntry.GoldWeight = stockinfo.GoldWeight.ToDouble(3);  // 库存重量
                }
                else
                {
                    fee = goodsinfo.SaleFeePrice.ToDouble(); // 工费
                    addfee = goodsinfo.SaleOtherFeePrice.ToDouble();
                }
                // Mall title and weight handling runs only for a present client with app id 2.
                if (Client.IsNotEmpty() && AppIdwx == 2)
                {
                    #region 设置Title和Parameters
                    if (order.GoldTag?.Contains("[Four9ToThree9Mark]") == true && goodsinfo.GoldTypeId == EnumGoldType.GoldTypeId9999)
                    {
                        orderEntry.Title = orderEntry.Title.Replace("足金999.9", "足金999");
                        orderEntry.Parameters = orderEntry.Parameters.Replace("足金999.9", "足金999");
                        resOrderEntry.Tags = order.GoldTag;
                    }
                    #endregion
                    #region 商城价格处理
                    var comparePriceAddId = "";
                    // The price add id is built from the category item for TZJT goods, and from
                    // the gold type for other goods.
                    if (goodsinfo.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                    {
                        comparePriceAddId = OwnDataConvert.GetClientAddPriceId(goodsinfo.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                    }
                    else
                    {
                        comparePriceAddId = OwnDataConvert.GetClientAddPriceId(goodsinfo.PriceMechanismId, goodsinfo.GoldTypeId, "");
                    }
                    var clientPrice = ClientAddPriceList?.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                    var shopSetting = clientPrice?.ShopSearchSetting;
                    // This reads the displayed weight after any stock overwrite, so the threshold
                    // test uses the stock weight when stock exists.
                    var entryGoldWeight = orderEntry.GoldWeight.ToDouble();
                    // AccessoryFeePrice is set only in this branch. GoodsStr below uses it, so
                    // outside the mall branch it keeps the model's default value.
                    orderEntry.AccessoryFeePrice = OwnDataConvert.GetMallAccessoryFeePrice(entryGoldWeight, item.AccessoryFeePrice.ToDouble(), clientPrice);
                    // The weight is hidden for AddPriceCategory 1 or 2 with GoldWeightShopMark 0.
                    // It is also hidden for category 3 when the weight is at most GroupGoldWeight,
                    // or above it with mark 0.
                    if ((shopSetting != null && (shopSetting.AddPriceCategory == 1 || shopSetting.AddPriceCategory == 2) && shopSetting.GoldWeightShopMark == 0)
                        || (shopSetting != null && shopSetting.AddPriceCategory == 3 && ((entryGoldWeight <= shopSetting.GroupGoldWeight) || entryGoldWeight > shopSetting.GroupGoldWeight && shopSetting.GoldWeightShopMark == 0)))
                    {
                        orderEntry.GoldWeight = 0;//总部模式展示重量为0;
                    }
                    #endregion
                }

                //取基准数据统一转换
                var basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BaseAU");
                // The base price follows the same selection as in ResToPlusOrderEntry: gold by
                // default, with platinum, PT999 or AU750 replacing it.
                if (goodsinfo.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || goodsinfo.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                {
                    basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BasePT");
                }
                if (goodsinfo.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                {
                    basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BasePT999");
                }
                if (goodsinfo.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                {
                    basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "AU750");
                }

                orderEntry.WorkFee = item.WorkFee.ToDouble();
                // A present Fee is rounded to one place. A null Fee falls back to the shop's extra
                // fee.
                orderEntry.Fee = item.Fee == null ? ShopAddFee.ToDouble() : double.Parse(Math.Round(item.Fee.Value, 1, MidpointRounding.AwayFromZero).ToString());
                // The price uses the stock weight in goldWeight. Hiding the displayed weight above
                // does not change it.
                orderEntry.GoodsPrice = GetGoodsPrice(goldWeight, basePrice, goodsinfo.PriceMechanismId);
                orderEntry.ProcessFeeName = item.AddFeeName.IsEmpty() ? "精品工费" : item.AddFeeName;
                orderEntry.ProfitPrice = Math.Round(item.SellPrice.ToDouble() - item.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero);
                orderEntry.ShowFeeMark = 1;
                // Tags are set only when a matching searched product exists. Without one, Tags
                // keeps PlusOrderEntry's default value.
                if (searchProducts.IsNotEmptyList())
                {
                    var prod = searchProducts.FirstOrDefault(t => t.ProductId == orderEntry.GoodsId);
                    if (prod != null)
                    {
                        orderEntry.Tags = TjCommon.GetTagNames(prod.TagsStr);
                    }
                }
                // Gold-bar weight from stock accumulates here and selects the 30-minute countdown
                // below.
                if (goodsinfo.CategoryId == EnumCategoryId.GoldTypeIdJT)
                {
                    goldTotal += goldWeight;
                }
                orderEntry.MainStoneMark = goodsinfo.MainStoneMark.ToInt();
                orderEntry.SpecialMark = ConvertMethod.GetSpecialMark(goodsinfo.PriceMechanismId, goodsinfo.SpecialMark);
                orderEntry.PriceMechanismMark = GetPriceMechanismMark(goodsinfo.PriceMechanismId);
                if (goodsinfo.StockShowModel != "1")
                {
                    orderEntry.PriceMechanismMark = 0;
                }
                //精品工费
                orderEntry.FeeStr = ConvertMethod.GetFeeStr(goodsinfo.PriceMechanismId, fee, 2, 1, goodsinfo.SaleFeePriceUnit.ToInt());
                orderEntry.AddFeeStr = ConvertMethod.GetAddFeeStr(goodsinfo.PriceMechanismId, addfee, 2, 1, goodsinfo.SaleOtherFeePriceUnit.ToInt());
                orderEntry.GoodsStr = ConvertMethod.GetGoodsStr(goodsinfo.PriceMechanismId, orderEntry.GoodsPrice,
                    orderEntry.WorkFee, 0, (Certificate == null ? 0 : Certificate.GoldMark.ToInt()), orderEntry.AccessoryFeePrice, 0, 0, 0);
                // Work fee and certificate price totals are weighted by quantity and added onto
                // the values already on the ref model.
                resOrderEntry.TotalWorkFee += orderEntry.WorkFee * orderEntry.Quantity;
                var certificatePricer = item.CertificatePrice.HasValue ? item.CertificatePrice.Value.ToDouble() : 0;
                resOrderEntry.TotalCertificatePrice += certificatePricer * orderEntry.Quantity;
                orderEntry.NoStockMark = ConvertMethod.GetNoStockMark(goodsinfo.PriceMechanismId);
                orderEntry.PriceMechanismType = ConvertMethod.GetPriceMechanismType(goodsinfo.PriceMechanismId);
                if (item.StockJson.IsNotEmpty() && stockinfo != null)
                {
                    if (stockinfo.SizeStr != "0")
                    {
                        orderEntry.SizeStr = stockinfo.SizeStr;
                    }
                }
                entryList.Add(orderEntry);

                // The decimal certificate price times quantity feeds the zero test that clears the
                // certificate ids.
                decimal certificatePrice = item.CertificatePrice.HasValue ? item.CertificatePrice.Value * orderEntry.Quantity : decimal.Zero;
                totalCertificatePrice += certificatePrice;
            }

            resOrderEntry.OrderEntry = entryList;

            // The certificate ids come from the supplied category, with a null id giving an empty
            // string.
            if (Certificate != null)
            {
                resOrderEntry.CertificateCategoryId = Certificate.CertificateCategoryId ?? "";
                resOrderEntry.CertificateId = Certificate.CertificateCategoryId ?? "";
            }

            // When no entry carried a certificate price, the ids are cleared, even if a
            // certificate was supplied.
            if (totalCertificatePrice == decimal.Zero)
            {
                resOrderEntry.CertificateCategoryId = "";
                resOrderEntry.CertificateId = "";
            }
            //转换订单倒计时
            var pay_down = "平台";
            // 获取下单倒计时
            var start = Config.GetValue("OrderCloseStartTime").ToDouble();
            var end = Config.GetValue("OrderCloseEndTime").ToDouble();
            // The configured hours become minutes. A gold-bar total of at least 1 shortens this to
            // 30.
            var limitMinutes = Config.GetValue("ConversionOrderTime").ToDouble() * 60;
            if (goldTotal >= 1)
            {
                // 金条单减为30分钟
                limitMinutes = 30;
            }
            // Unlike the list method, this never drops the order. It only fills the countdown
            // fields, and it requires CreateDate to have a value.
            if ((order.PaymentState == (int)PayStatusEnum.PayStateWaitPayment || goldTotal >= 1)
                && order.OrderState == (int)OrderStateEnum.OrderState1 && order.EnabledMark == 1)
            {
                var rt = Utils.CheckCountdown_20210521(order.CreateDate.Value, limitMinutes, start, end, 2);
                resOrderEntry.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);  //结束秒数
                resOrderEntry.OrderCloseMark = 1;
                resOrderEntry.OrderCloseStartTime = start.ToString();
                resOrderEntry.OrderCloseEndTime = end.ToString();
                if (resOrderEntry.OrderCloseMark == 1)
                {
                    resOrderEntry.OrderCloseStartTime = DateTime.Now.Date.AddHours(start).ToLongTimeString();
                    resOrderEntry.OrderCloseEndTime = DateTime.Now.Date.AddHours(end).AddMilliseconds(-1).ToLongTimeString();
                }
            }
            else if (order.OrderState == (int)OrderStateEnum.OrderState1
                && order.PaymentState == (int)PayStatusEnum.PayStateIsPaid
                && order.PaymentNo.IsNotEmpty() && order.EnabledMark == 1)
            {
                // 转单时间1天
                limitMinutes = 1440;
                // Paid, enabled state-1 orders get a 1440-minute limit measured from
                // order.CreateDate.Value.
                var rt = Utils.CheckCountdown_20210521(order.CreateDate.Value, limitMinutes, start, end, 2);
                resOrderEntry.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);  //结束秒数
                resOrderEntry.OrderCloseMark = 1;
                resOrderEntry.OrderCloseStartTime = start.ToString();
                resOrderEntry.OrderCloseEndTime = end.ToString();
                if (resOrderEntry.OrderCloseMark == 1)
                {
                    resOrderEntry.OrderCloseStartTime = DateTime.Now.Date.AddHours(start).ToLongTimeString();
                    resOrderEntry.OrderCloseEndTime = DateTime.Now.Date.AddHours(end).AddMilliseconds(-1).ToLongTimeString();
                }
            }
            // The message states whichever limit applied in minutes: the configured value, 30 or
            // 1440.
            resOrderEntry.ConversionOrderTime = string.Format("请在{0}分钟内点击“{1}下单”转单", limitMinutes, pay_down);
            resOrderEntry.PayMentOrderTime = resOrderEntry.ConversionOrderTime;
            //转换订单状态
            switch (resOrderEntry.OrderState)
            {
                // Here any unpaid state-1 order becomes awaiting payment, with no WeChat-pay or
                // app id condition.
                case (int)OrderStateEnum.OrderState1:
                    resOrderEntry.OrderStateKey = "WaitConfirm"; //待确认
                    resOrderEntry.OrderStateName = " 待确认";
                    if (resOrderEntry.PaymentState != (int)PayStatusEnum.PayStateIsPaid)
                    {
                        resOrderEntry.OrderStateKey = "WaitPayment"; //待付款
                        resOrderEntry.OrderStateName = " 待付款";
                    }
                    break;
                case (int)OrderStateEnum.OrderState2:
                    if (resOrderEntry.ExpressState == (int)PayMentStatusEnum.ExpressStateWaitSh &&
                        resOrderEntry.PaymentState == (int)PayStatusEnum.PayStateIsPaid)
                    {
                        resOrderEntry.OrderStateKey = "WaitShipment"; //待发货
                        resOrderEntry.OrderStateName = " 待发货";
                    }
                    else if (resOrderEntry.ExpressState == (int)PayMentStatusEnum.ExpressStateIsSh)
                    {
                        resOrderEntry.OrderStateKey = "Waitcomplete"; //待收货
                        resOrderEntry.OrderStateName = " 待收货";
                    }
                    break;
                case (int)OrderStateEnum.OrderState3:
                    resOrderEntry.OrderStateKey = "IsComplete"; //已完成
                    resOrderEntry.OrderStateName = "已完成";
                    break;
                case (int)OrderStateEnum.OrderState4:
                    resOrderEntry.OrderStateKey = "IsCancel"; //已取消
                    resOrderEntry.OrderStateName = "已取消";
                    break;
            }

            // 订单失效
            if (resOrderEntry.EnabledMark == 0 && resOrderEntry.OrderState != 4 ||
                        resOrderEntry.OrderCloseTime <= 0 && resOrderEntry.OrderState == 1)
            {
                // An order is marked invalid when it is disabled and not cancelled, or when it is
                // in state 1 with no positive close time, which includes one that never entered a
                // countdown branch. EnabledMark is then set to 0.
                resOrderEntry.OrderStateKey = "IsInvalid"; //已失效
                resOrderEntry.OrderStateName = "已失效";
                resOrderEntry.EnabledMark = 0;
            }
            // A clerk is matched by OpenId against UniqueId, with the same placeholder fallback as
            // the other methods.
            if (resClerkConsumerModels.IsNotEmptyList())
            {
                var ers = resClerkConsumerModels.Where(t => t.OpenId == order.UniqueId).FirstOrDefault();
                if (ers.IsNotEmpty())
                {
                    resOrderEntry.ClerkConsumerModel = ers;
                }
            }
            if (resOrderEntry.ClerkConsumerModel.IsEmpty() && order.OrderFrom.IsNotEmpty()
                && order.UniqueId.IsEmpty())
            {
                resOrderEntry.ClerkConsumerModel = new ResClerkConsumerModel()
                {
                    OpenId = "",
                    Contact = order.OrderFrom
                };
            }
            // Returns the ref instance that was filled in place.
            return resOrderEntry;
        }

        /// <summary>
        /// 获取商品价格
        /// </summary>
        /// <param name="GoldWeight"></param>
        /// <param name="GoldPrice"></param>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static double GetGoodsPrice(double GoldWeight,  double GoldPrice, string PriceMechanismId)
        {
            // The price is weight times unit price, rounded to two places away from zero. For
            // example, 3.456 times 450.5 is 1556.928, which rounds to 1556.93.
            double goodsPrice = 0;
            goodsPrice = Math.Round((GoldWeight * GoldPrice), 2, MidpointRounding.AwayFromZero);
            //非首饰类特例处理
            if (EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId || PriceMechanismId == EnumPriceMechanism.PriceMechanismTL
                || PriceMechanismId == EnumPriceMechanism.PriceMechanismIP || PriceMechanismId == EnumPriceMechanism.PriceMechanismYS
                || PriceMechanismId == EnumPriceMechanism.PriceMechanismLZ)
            {
                // For the unit, TL, IP, YS and LZ mechanisms, the price is forced to 0, whatever
                // the weight.
                goodsPrice = 0;
            }
            return goodsPrice;
        }
        /// <summary>
        /// 获取价格体系相关标志
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetPriceMechanismMark(string PriceMechanismId)
        {
            //特定价格体系返回1
            if (EnumPriceMechanism.ZHPriceMechanism == PriceMechanismId || EnumPriceMechanism.PriceMechanismJT == PriceMechanismId
                || EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId
                || EnumPriceMechanism.PriceMechanismTL == PriceMechanismId
                || EnumPriceMechanism.PriceMechanismJC == PriceMechanismId
                || EnumPriceMechanism.PriceMechanismIP == PriceMechanismId
                || EnumPriceMechanism.PriceMechanismYS == PriceMechanismId
                || EnumPriceMechanism.PriceMechanismLZ == PriceMechanismId)
            {

                // Returns 1 for exactly eight mechanisms: ZH, JT, Unit, TL, JC, IP, YS and LZ.
                // Callers still reset it to 0 when StockShowModel is not "1".
                return 1;
            }
            // Any other mechanism id, including null, gives 0.
            return 0;
        }

    }
}
