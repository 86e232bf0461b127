/*
 * Builds the response models that order list and order detail views get from stored client orders
 * and their entry rows. The three list builders walk each order. For each one they copy header
 * fields and price every entry from its GoodsJson and StockJson snapshots. They then decide
 * whether the gold price is shown, pick a certificate, work out a close countdown from config
 * values and set a state key and name, and the countdown rules may drop an order. The two detail
 * builders do this for one order into a model passed by ref, and GetGoodsPrice and
 * GetPriceMechanismMark serve them. Several builders write back into the entities they are given.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Util = Learun.Util;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own; each value comes from the
    /// arguments, from Config lookups, or from DataCenterV2 and ZJCommonInfo calls made inside the
    /// method that needs them.
    /// </summary>
    public static class OrderDataConvertV2
    {
        /// <summary>
        /// Turns each order into a ResOrderListModel in input order, leaving out orders the
        /// countdown rules skip. Entries and clerk-consumer records are matched to the order by
        /// OrderId, and the certificate by the order's CertificateId. clerkConsumerModels and
        /// expendModel default to null, and expendModel is null-checked before use.
        /// orderEntryEntities and certificateCategories are queried with LINQ for every order. An
        /// empty orderList gives an empty list.
        /// </summary>
        public static List<ResOrderListModel> GetResOrderList(IEnumerable<ClientOrderEntity> orderList, IEnumerable<ResOrderEntryModel> orderEntryEntities, List<CertificateCategoryEntity> certificateCategories, ClientCustomerMainEntity customer, List<ResClerkConsumerModel> clerkConsumerModels = null, SearchExpendModel expendModel = null)
        {
            List<ResOrderListModel> resOrderLists = new List<ResOrderListModel>();
            foreach (var item in orderList)
            {
                ResOrderListModel resOrder = new ResOrderListModel();
                // Mapper fills resOrder from the stored order first, so the explicit assignments
                // below decide the final value wherever both write the same field.
                CommonMethod.Mapper(item, ref resOrder);

                if (clerkConsumerModels.IsNotEmptyList())
                {
                    // Only the first clerk-consumer record with the same OrderId is attached; with
                    // none, ClerkConsumerModel keeps its current value.
                    var clerkConsumerModel = clerkConsumerModels.Where(t => t.OrderId == item.OrderId).FirstOrDefault();
                    if (clerkConsumerModel.IsNotEmpty())
                    {
                        resOrder.ClerkConsumerModel = clerkConsumerModel;
                    }
                }
                #region handel

                // Entries are matched by OrderId on every pass, so each order scans the whole
                // entry sequence; an order without entries gets an empty OrderEntry list.
                var orderEntries = orderEntryEntities.Where(t => t.OrderId == item.OrderId);
                List<ResOrderEntryModel> orderEntryEntitiess = new List<ResOrderEntryModel>();
                foreach (var tt in orderEntries)
                {
                    // product is read only inside the Four9ToThree9Mark branch, so GoodsJson has
                    // to parse to a product only when that flag is on.
                    var product = tt.GoodsJson.ToObject<ProductMainEntity>();
                    if (expendModel != null && expendModel.Four9ToThree9Mark)
                    {
                        if (product.GoldTypeId == EnumGoldType.GoldTypeId9999)
                        {
                            // For 9999 gold products under the flag, "足金999.9" becomes "足金999" in
                            // Title and Parameters. tt is the caller's element, a reference type
                            // since the foreach variable is written through, so the caller's entry
                            // objects carry the changed text afterwards.
                            tt.Title = tt.Title.Replace("足金999.9", "足金999");
                            tt.Parameters = tt.Parameters.Replace("足金999.9", "足金999");
                        }
                    }
                    orderEntryEntitiess.Add(tt);
                }
                resOrder.OrderEntry = orderEntryEntitiess.ToList();

                // The first category whose id equals the order's CertificateId is used. Its
                // GoldMark must hold a value, because .Value on an empty nullable throws
                // InvalidOperationException. With no match, Certificate is left as it is.
                var certificateCategory = certificateCategories.Where(x => x.CertificateCategoryId == item.CertificateId).FirstOrDefault();
                if (certificateCategory != null)
                {
                    resOrder.Certificate = new CertificateEntity()
                    {
                        CertificateId = certificateCategory.CertificateCategoryId,
                        CategoryId = certificateCategory.GoldMark.Value,
                        LogoUrl = certificateCategory.LogoUrl,
                        Title = certificateCategory.CertificateName,
                    };
                }



                // Label inserted into the conversion prompt text built below; each list and detail
                // builder builds the same label.
                string skipTag = "平台";


                #endregion

                // Only orders in state 1 get a close countdown; every other state goes straight to
                // the state-name block.
                if (item.OrderState == 1)
                {
                    // PaymentState 1 on an enabled order. The window comes from config in hours
                    // and is turned into minutes, e.g. a ConversionOrderTime of "2" gives 120.
                    if (item.PaymentState == 1 && item.EnabledMark == 1)
                    {
                        double OrderCloseStartTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseStartTime"));
                        double OrderCloseEndTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseEndTime"));
                        double ConversionOrderTime = Util.Extensions.ToDouble(Util.Config.GetValue("ConversionOrderTime")) * 60;

                        // The countdown gets the creation time, the window in minutes and the
                        // daily start and end hours; CreateDate must have a value here or .Value
                        // throws.
                        RtCountdown rt = Utils.CheckCountdown_20210521(item.CreateDate.Value, ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                        // A result with Mark 1 drops the order from the returned list, so it never
                        // reaches the state block.
                        if (rt.Mark == 1)
                        {
                            continue;
                        }
                        // CountdownMinutes times 60, rounded half away from zero to a whole
                        // number: 12.345 gives 740.7, stored as 741.
                        resOrder.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                        resOrder.OrderCloseMark = 1;
                        resOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                        resOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                        // OrderCloseMark was set to 1 just above, so this block always runs and
                        // replaces the plain hour numbers with today's clock times.
                        if (resOrder.OrderCloseMark == 1)
                        {
                            resOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseStartTime"))).ToLongTimeString();
                            // One millisecond less puts the end just before the configured hour.
                            // An OrderCloseEndTime of 22 gives 21:59:59.999, which
                            // ToLongTimeString shows as 21:59:59 in the server culture's format,
                            // and 24 gives 23:59:59 of the same day.
                            resOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseEndTime"))).AddMilliseconds(-1).ToLongTimeString();
                        }
                        // This prompt quotes the raw config value as hours; the V2 builders quote
                        // the minute count instead.
                        resOrder.ConversionOrderTime = "请在" + Util.Config.GetValue("ConversionOrderTime") + "小时内点击“" + skipTag + "下单”转单";
                    }
                    else if (item.OrderState == 1 && item.PaymentState == 3 && item.PaymentNo.IsNotEmpty() && item.EnabledMark == 1)
                    {
                        // PaymentState 3 with a PaymentNo on an enabled state-1 order gets a fixed
                        // window of 60 * 24 = 1440 minutes instead of the config value.
                        double OrderCloseStartTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseStartTime"));
                        double OrderCloseEndTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseEndTime"));
                        double ConversionOrderTime = 60 * 24;
                        // An order without CreateDate is left out of the list here.
                        if (item.CreateDate.IsEmpty())
                        {
                            continue;
                        }
                        // The start time is parsed back from the string in resOrder.CreateDate, so
                        // that string must be in a format DateTime.Parse accepts under the server
                        // culture.
                        RtCountdown rt = Utils.CheckCountdown_20210521(DateTime.Parse(resOrder.CreateDate), ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                        if (rt.Mark == 1)
                        {
                            continue;
                        }
                        resOrder.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                        resOrder.OrderCloseMark = 1;
                        resOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                        resOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                        if (resOrder.OrderCloseMark == 1)
                        {
                            resOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseStartTime"))).ToLongTimeString();
                            resOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseEndTime"))).AddMilliseconds(-1).ToLongTimeString();
                        }
                        resOrder.ConversionOrderTime = "请在" + 24 + "小时内点击“" + skipTag + "下单”转单";
                    }
                }
                {
                    // This bare block runs for every order that was not skipped. The copied prompt
                    // is only written on the two countdown paths, so other orders copy whatever
                    // ConversionOrderTime already held.
                    resOrder.PayMentOrderTime = resOrder.ConversionOrderTime;

                    // State 1 gives WaitConfirm, 3 gives IsComplete and 4 gives IsCancel. State 2
                    // tests in order: PaymentState 1 gives WaitPayment, then ExpressState 1 with
                    // PaymentState 3 gives WaitShipment, then ExpressState 2 gives Waitcomplete.
                    // Any other state-2 mix, or any other state, leaves the key and name
                    // unchanged.
                    switch (resOrder.OrderState)
                    {
                        case 1:
                            resOrder.OrderStateKey = "WaitConfirm";
                            resOrder.OrderStateName = " 待确认";
                            break;
                        case 2:
                            if (resOrder.PaymentState == 1)
                            {
                                resOrder.OrderStateKey = "WaitPayment";
                                resOrder.OrderStateName = " 待付款";
                            }
                            else if (resOrder.ExpressState == 1 && resOrder.PaymentState == 3)
                            {
                                resOrder.OrderStateKey = "WaitShipment";
                                resOrder.OrderStateName = " 待发货";
                            }
                            else if (resOrder.ExpressState == 2)
                            {
                                resOrder.OrderStateKey = "Waitcomplete";
                                resOrder.OrderStateName = " 待收货";
                            }
                            break;
                        case 3:
                            resOrder.OrderStateKey = "IsComplete";
                            resOrder.OrderStateName = "已完成";
                            break;
                        case 4:
                            resOrder.OrderStateKey = "IsCancel";
                            resOrder.OrderStateName = "已取消";
                            break;
                    }
                };
                // A disabled order shows as IsInvalid unless it is cancelled (state 4), overriding
                // whatever the switch chose.
                if (resOrder.EnabledMark == 0)
                {
                    if (item.OrderState != 4)
                    {
                        resOrder.OrderStateKey = "IsInvalid";
                        resOrder.OrderStateName = "已失效";
                    }
                }

                // Only orders that passed every skip rule are added, so the result can be shorter
                // than orderList.
                resOrderLists.Add(resOrder);

            }
            return resOrderLists;
        }


        #region V2.0

        /// <summary>
        /// Old To PlusOrder
        /// </summary>
        /// <param name="orderList">orderList</param>
        /// <param name="orderEntryTocEntities">orderEntryTocEntities</param>
        /// <param name="PlusEntities">PlusEntities</param>
        /// <param name="Certificates">Certificates</param>
        /// <param name="clerkConsumerModels">clerkConsumerModels</param>
        /// <param name="ClientAddPriceList">ClientAddPriceList</param>
        /// <param name="Client">Client</param>
        /// <returns>Model</returns>
        public static List<ResPlusOrderListModel> ResToPlusOrderList(IEnumerable<ClientOrderTocEntity> orderList, IEnumerable<ClientOrderEntryTocEntity> orderEntryTocEntities, List<CustomerPlusEntity> PlusEntities, List<CertificateCategoryEntity> Certificates, List<ResClerkConsumerModel> clerkConsumerModels, List<ClientAddPriceModel> ClientAddPriceList = null, RequestHead<ClientEntity> Client = null, List<SearchProductMainModel> searchProducts = null)
        {
            // Builds the list view for client-side orders. Each order becomes one
            // ResPlusOrderListModel with at most three entries, a gold price that may be hidden, a
            // certificate from the customer's plus record, a countdown and a state label. Client,
            // ClientAddPriceList and searchProducts default to null. Without Client.Data the price
            // mechanism list is empty, so every lookup in the loop finds nothing.
            PriceMechanismUtil priceMechanismUtil = new PriceMechanismUtil();
            List<ResPlusOrderListModel> resOrderLists = new List<ResPlusOrderListModel>();
            try
            {
                // switchMark comes from the customer role setting for channel "WxPayMark" and
                // later decides whether a state-1 order on app 2 shows as WaitPayment.
                bool switchMark = new ZJCommonInfo(Client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "WxPayMark" }).Data.ToBool();

                // currAppId equal to 2, together with a non-empty Client, turns on the per-entry
                // price-mechanism lookup and the first 999.9 text change.
                int currAppId = StoreCommon.GetCurrAppId(Client);

                double auGoldWeight = 0;
                // Loaded once for all orders and keyed by the requesting client's CustomerId, not
                // by each order's CustomerId.
                var allPriceMechanismModel = Client?.Data == null ? new List<AllPriceMechanismList>() : new DataCenterV2().GetAllPriceMechanismList(Client.Data.CustomerId);
                foreach (var item in orderList)
                {
                    // auGoldWeight is reset per order. It sums the gold weight of JT-category
                    // entries, and a total of 1 or more shortens the window to 30 minutes and
                    // forces the countdown path.
                    auGoldWeight = 0;
                    ResPlusOrderListModel resOrder = new ResPlusOrderListModel();

                    resOrder.CustomerId = item.CustomerId;
                    // Null CommentState, DistributionState and ExpressState default to 1, while
                    // null totals, OrderState, PaymentState and EnabledMark default to 0.
                    resOrder.CommentMark = item.CommentState ?? 1;
                    resOrder.CommentMark = item.CommentState ?? 1;
                    resOrder.AcceptType = item.AcceptAddress == null ? 0 : item.AcceptType.ToInt();
                    resOrder.DistributionState = item.DistributionState ?? 1;
                    resOrder.ExpressState = item.ExpressState ?? 1;
                    // Nullable amounts go through ToString and double.Parse, which relies on the
                    // server culture reading back its own number format.
                    resOrder.GoldPrice = item.GoldPrice == null ? 0 : double.Parse(item.GoldPrice.ToString());

                    // An empty OrderFrom is replaced by a label built from AcceptName; a non-empty
                    // one leaves resOrder.OrderFrom as it stands at this point.
                    resOrder.OrderFrom = item.OrderFrom.IsEmpty() ? "来自" + item.AcceptName + "的订单" : resOrder.OrderFrom;
                    resOrder.OrderId = item.OrderId;
                    resOrder.OrderNo = item.OrderNo;
                    resOrder.OrderState = item.OrderState ?? 0;
                    resOrder.PaymentState = item.PaymentState ?? 0;
                    resOrder.TotalGoldWeight = item.TotalGoldWeight == null ? 0 : double.Parse(item.TotalGoldWeight.ToString());
                    resOrder.TotalQuantity = item.TotalQuantity == null ? 0 : double.Parse(item.TotalQuantity.ToString());
                    resOrder.EnabledMark = item.EnabledMark == null ? 0 : item.EnabledMark.Value;
                    resOrder.Description = item.Description;
                    // TotalSellPrice is rounded to two places half away from zero before
                    // conversion, e.g. 10.125 becomes 10.13.
                    resOrder.TotalSellPrice = item.TotalSellPrice == null ? 0 : double.Parse(Math.Round(item.TotalSellPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                    resOrder.OrderMessage = item.OrderMessage;

                    resOrder.CreateDate = item.CreateDate.ToDateTimeString();
                    resOrder.ConfirmDate = item.ConfirmDate.ToDateTimeString();

                    resOrder.OpenId = item.UniqueId;

                    // Orders with a payment number and PaymentMode "微信支付" get "[WxPayMark]"
                    // appended to the stored entity's GoldTag. A comma is added only when GoldTag
                    // already has text: "A" becomes "A,[WxPayMark]", and an empty tag becomes
                    // "[WxPayMark]".
                    if (item.PaymentNo.IsNotEmpty() && item.PaymentMode.IsNotEmpty() && item.PaymentMode == "微信支付")
                    {
                        item.GoldTag += ((item.GoldTag.IsNotEmpty() ? "," : "") + "[WxPayMark]");
                    }
                    resOrder.Tags = item.GoldTag;

                    // Mapper runs after the explicit assignments above, so any field it writes
                    // replaces the value set there.
                    CommonMethod.Mapper(item, ref resOrder);

                    // orderEntries is a deferred query; it is enumerated by this loop and again by
                    // Count() after it.
                    var orderEntries = orderEntryTocEntities.Where(t => t.OrderId == item.OrderId);
                    List<ResPlusOrderEntityModel> orderEntryEntitiess = new List<ResPlusOrderEntityModel>();
                    // certificatePrice sums entry certificate prices to decide whether the
                    // certificate ids survive; dis counts entries that vote for hiding the gold
                    // price.
                    decimal certificatePrice = 0;
                    int dis = 0;

                    // Computed once per order from GoldTag; it gates the 999.9 text change driven
                    // by searchProducts further down.
                    bool four9ToThree9Mark = item.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;
                    foreach (var model in orderEntries)
                    {
                        ResPlusOrderEntityModel entity = new ResPlusOrderEntityModel();
                        CommonMethod.Mapper(model, ref entity);

                        // The stored image path gets the aliossUrl prefix from config and the
                        // OssImage.i500 suffix.
                        entity.GoodsImg = Config.GetValue("aliossUrl") + entity.GoodsImg + OssImage.i500;
                        entity.CostPrice = model.CostPrice != null ? Math.Round(model.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString() : "0";
                        entity.GoodsId = model.GoodsId;
                        entity.GoodsNo = model.GoodsNo;
                        entity.Parameters = model.Parameters;
                        // A null quantity shows as "1" while null prices show as "0"; non-null
                        // prices are rounded to two places half away from zero.
                        entity.Quantity = model.Quantity != null ? model.Quantity.ToString() : "1";
                        entity.SellPrice = model.SellPrice != null ? Math.Round(model.SellPrice.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString() : "0";
                        entity.Title = model.Title;

                        // AddFee is rounded to two places and turned back into a double through
                        // its string form; an empty AddFee gives 0.
                        entity.AddFee = !model.AddFee.IsEmpty() ? Math.Round(model.AddFee.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString().ToDouble() : 0;

                        // product fields are read unconditionally below, so GoodsJson must parse
                        // to a product for every entry.
                        var product = model.GoodsJson.ToObject<ProductMainEntity>();
                        // These starting values are overwritten from product or stock before they
                        // are used.
                        double goodsPrice = model.Fee.ToDouble();
                        double workFee = model.AddFee.ToDouble();

                        AllPriceMechanismList allPriceMechanismList = new AllPriceMechanismList();

                        // Only a non-empty client on app 2 looks up the entry's price mechanism;
                        // otherwise allPriceMechanismList stays the fresh object created above.
                        if (Client.IsNotEmpty() && currAppId == 2)
                        {
                            // A 9999 gold product on an order tagged [Four9ToThree9Mark] shows
                            // "足金999" instead of "足金999.9".
                            if ((item.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false) && product.GoldTypeId == EnumGoldType.GoldTypeId9999)
                            {
                                entity.Title = entity.Title.Replace("足金999.9", "足金999");
                                entity.Parameters = entity.Parameters.Replace("足金999.9", "足金999");
                            }

                            // GoodsJson is parsed again as a dynamic object to read BuyCategoryId;
                            // a null parse gives a null id through the ?. access.
                            dynamic data1 = model.GoodsJson.ToObject<object>();
                            string priceAddId = data1?.BuyCategoryId;
                            // Without BuyCategoryId the gold weight shows as "0", and the entry
                            // votes for hiding the gold price.
                            if (priceAddId.IsEmpty())
                            {
                                entity.GoldWeight = 0.ToString();
                                dis += 1;
                            }
                            else
                            {
                                // Ids are compared case-insensitively through ToUpper. A single
                                // match is taken as is. With zero or several matches, the entry's
                                // GoldTypeId narrows the choice, so two mechanisms sharing an id,
                                // one per gold type, resolve to the one whose gold type matches.
                                // No match leaves allPriceMechanismList null.
                                if (allPriceMechanismModel.Count(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()) == 1)
                                {
                                    allPriceMechanismList = allPriceMechanismModel.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).FirstOrDefault();
                                }
                                else
                                {
                                    allPriceMechanismList = allPriceMechanismModel.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper() && n.GoldTypeId == model.GoldTypeId).FirstOrDefault();
                                }

                                if (allPriceMechanismList != null)
                                {
                                    // A mechanism with GoldWeightShopMark 0 hides the entry's gold
                                    // weight by showing "0".
                                    if (allPriceMechanismList.GoldWeightShopMark == 0)
                                    {
                                        entity.GoldWeight = 0.ToString();
                                    }
                                }
                            }
                        }

                        // Rounded to three places half away from zero, e.g. 1.2346 becomes 1.235;
                        // JT-category products add this to auGoldWeight.
                        double goldWeight = Math.Round(model.GoldWeight.ToDouble(), 3, MidpointRounding.AwayFromZero);
                        if (product.CategoryId == EnumCategoryId.GoldTypeIdJT)
                        {
                            auGoldWeight += goldWeight;
                        }

                        // Goods price and work fee come from the stock snapshot when StockJson
                        // parses, otherwise from the product; they only feed the FeeStr and
                        // AddFeeStr texts.
                        goodsPrice = product.SaleFeePrice.ToDouble();
                        workFee = product.SaleOtherFeePrice.ToDouble();
                        StockEntity stockEntity = model.StockJson.ToObject<StockEntity>();
                        if (stockEntity != null)
                        {
                            goodsPrice = stockEntity.SaleFeePrice.ToDouble();
                            workFee = stockEntity.SaleOtherFeePrice.ToDouble();
                        }
                        else
                        {
                            goodsPrice = product.SaleFeePrice.ToDouble();
                            workFee = product.SaleOtherFeePrice.ToDouble();
                        }

                        entity.ProcessFeeName = model.AddFeeName.IsEmpty() ? "精品工费" : model.AddFeeName;
                        entity.WorkFee = model.WorkFee.ToDouble();
                        // Profit per entry is SellPrice minus CostPrice, rounded to two places,
                        // e.g. 120.50 − 98.25 = 22.25.
                        entity.ProfitPrice = (Math.Round(model.SellPrice.ToDouble() - model.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero)).ToDouble();//? 纯利
                        entity.Fee = double.Parse(Math.Round(model.Fee.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString());

                        // Search results, matched by GoodsId, supply display tags, a second 999.9
                        // text change, a second gold weight addition and two more reasons to hide
                        // the gold price.
                        if (searchProducts.IsNotEmptyList())
                        {
                            var searchProductMainModel = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);
                            if (searchProductMainModel != null)
                            {

                                // This change needs both the order tag and the search product's
                                // own Four9ToThree9Mark of 1. Tags then have "999.9," replaced by
                                // "999," before names are built.
                                if (four9ToThree9Mark && searchProductMainModel.Four9ToThree9Mark == 1)
                                {
                                    entity.Title = entity.Title.Replace("足金999.9", "足金999");
                                    entity.Parameters = entity.Parameters.Replace("足金999.9", "足金999");
                                    entity.Tags = TjCommon.GetTagNames(searchProductMainModel.TagsStr?.Replace("999.9,", "999,"));
                                }
                                else
                                {
                                    entity.Tags = TjCommon.GetTagNames(searchProductMainModel.TagsStr);
                                }

                                // This addition is separate from the one based on
                                // product.CategoryId above; it uses the displayed GoldWeight
                                // string read to three places.
                                if (searchProductMainModel.CategoryId == EnumCategoryId.GoldTypeIdJT)
                                {
                                    auGoldWeight += entity.GoldWeight.ToDouble(3);
                                }
                                // PriceAddMode 2 always counts the entry. Mode 3 counts it when
                                // GroupGoldWeight is below the product's MinGoldWeight: 5 against
                                // 10 counts, 10 against 10 does not.
                                if (allPriceMechanismList != null)
                                {
                                    if (allPriceMechanismList?.PriceAddMode == 2)
                                    {
                                        dis += 1;
                                    }
                                    else if (allPriceMechanismList?.PriceAddMode == 3 && allPriceMechanismList.GroupGoldWeight.ToDouble() < searchProductMainModel.MinGoldWeight)
                                    {
                                        dis += 1;
                                    }
                                }
                            }
                        }

                        // Entries without a search match, or with a null tag result, get an empty
                        // tag list instead of null.
                        if (entity.Tags == null)
                        {
                            entity.Tags = new List<NormalTag>();
                        }

                        entity.ShowFeeMark = 1;
                        entity.MainStoneMark = product.MainStoneMark.ToInt() == 1 ? 1 : 0;
                        // The two texts format goodsPrice and workFee according to the product's
                        // price mechanism and its unit settings.
                        entity.FeeStr = ConvertMethod.GetFeeStr(product.PriceMechanismId, goodsPrice, 2, 1, product.SaleFeePriceUnit.ToInt());
                        entity.AddFeeStr = ConvertMethod.GetAddFeeStr(product.PriceMechanismId, workFee, 2, 1, product.SaleOtherFeePriceUnit.ToInt());

                        certificatePrice += model.CertificatePrice ?? 0;
                        // A stock size is copied unless it is the string "0"; with empty StockJson
                        // the size is left as it is.
                        if (!(model.StockJson.IsEmpty()))
                        {
                            if (stockEntity.IsNotEmpty())
                            {
                                if (stockEntity.SizeStr != "0")
                                {
                                    entity.SizeStr = stockEntity.SizeStr;
                                }
                            }
                        }
                        // The mechanism type is derived from the product snapshot's
                        // PriceMechanismId, not from the entry row.
                        entity.PriceMechanismType = ConvertMethod.GetPriceMechanismType(product.PriceMechanismId);
                        orderEntryEntitiess.Add(entity);
                    }
                    // When every entry voted, or the order has no entries (0 == 0), the shown gold
                    // price is 0; otherwise PLUSGoldPrice is shown. With 3 entries, a dis of 3
                    // gives 0 and a dis of 2 gives PLUSGoldPrice.
                    if (dis == orderEntries.Count())
                    {
                        resOrder.GoldPrice = 0;
                    }
                    else
                    {
                        resOrder.GoldPrice = item.PLUSGoldPrice.ToDouble();
                    }
                    // Profit, totals and the hiding vote above still cover every entry, not just
                    // the three kept.
                    resOrder.OrderEntry = orderEntryEntitiess.Take(3).ToList();// 默认加载三个

                    #region orderInfo
                    resOrder.OrderCategory = item.OrderCategory.ToInt();
                    // Order profit is TotalSellPrice minus TotalCostPrice, rounded to two places.
                    resOrder.TotalProfitPrice = Math.Round(item.TotalSellPrice.ToDouble() - item.TotalCostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero);
                    // TotalCouponPrice is written only when positive; otherwise resOrder keeps its
                    // current value.
                    if (item.TotalCouponPrice > 0)
                    {
                        resOrder.TotalCouponPrice = item.TotalCouponPrice.Value;
                    }
                    #endregion



                    CertificateCategoryEntity certificateCategory = null;
                    // The certificate comes from the customer's plus record matched by the order's
                    // CustomerId. PlusEntities is queried whenever Certificates has items.
                    if (Certificates.IsNotEmptyList())
                    {
                        var plus = PlusEntities.Where(t => t.CustomerId == item.CustomerId).FirstOrDefault();
                        if (plus != null && plus.PlusCertificateId.IsNotEmpty())
                        {
                            certificateCategory = Certificates.Where(t => t.CertificateCategoryId == plus.PlusCertificateId).FirstOrDefault();

                            // An unknown PlusCertificateId leaves both ids as empty strings.
                            resOrder.CertificateCategoryId = (certificateCategory?.CertificateCategoryId).IsEmpty() ? "" : certificateCategory.CertificateCategoryId;
                            resOrder.CertificateId = (certificateCategory?.CertificateCategoryId).IsEmpty() ? "" : certificateCategory.CertificateCategoryId;
                        }
                    }
                    // If no entry carries a certificate price, both certificate ids are cleared,
                    // whatever was found above.
                    if (certificatePrice == 0)
                    {
                        resOrder.CertificateCategoryId = "";
                        resOrder.CertificateId = "";
                    }


                    string skipTag = "平台";

                    double OrderCloseStartTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseStartTime"));
                    double OrderCloseEndTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseEndTime"));
                    // The config window is in hours and becomes minutes: "2" gives 120.
                    double ConversionOrderTime = Util.Extensions.ToDouble(Util.Config.GetValue("ConversionOrderTime")) * 60;

                    // At least 1 unit of JT-category gold replaces the window with 30 minutes.
                    if (auGoldWeight >= 1)
                    {
                        ConversionOrderTime = 30;
                    }

                    // A state-1 enabled order takes this path when PaymentState is 1 or the JT
                    // gold total is at least 1; the countdown starts at CreateDate, which must
                    // have a value.
                    if ((item.PaymentState == 1 || auGoldWeight >= 1) && item.OrderState == 1 && item.EnabledMark == 1)
                    {
                        RtCountdown rt = Utils.CheckCountdown_20210521(item.CreateDate.Value, ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                        // Mark 1 drops the order only when no client is given or the client's
                        // AppId is "22" or "23". Other clients keep the order with its rounded
                        // remaining time.
                        if (rt.Mark == 1 && (Client.IsEmpty() || "22,23".Split(',').Contains(Client.AppId)))
                        {
                            continue;
                        }
                        // CountdownMinutes times 60 rounded to a whole number, e.g. 0.5 gives 30.
                        resOrder.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                        resOrder.OrderCloseMark = 1;
                        resOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                        resOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                        if (resOrder.OrderCloseMark == 1)
                        {
                            // Start and end hours become today's clock times; the end is one
                            // millisecond earlier, so 22 shows as 21:59:59.
                            resOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                            resOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                        }

                    }
                    else if (item.OrderState == 1 && item.PaymentState == 3 && item.PaymentNo.IsNotEmpty() && item.EnabledMark == 1)
                    {
                        // PaymentState 3 with a PaymentNo gets 60 * 24 = 1440 minutes, overriding
                        // the 30-minute gold window.
                        ConversionOrderTime = 60 * 24;

                        if (item.CreateDate.IsEmpty())
                        {
                            continue;
                        }

                        // The start time is parsed from the string in resOrder.CreateDate. On this
                        // path, Mark 1 drops the order for every client.
                        RtCountdown rt = Utils.CheckCountdown_20210521(DateTime.Parse(resOrder.CreateDate), ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                        if (rt.Mark == 1)
                        {
                            continue;
                        }
                        resOrder.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                        resOrder.OrderCloseMark = 1;
                        resOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                        resOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                        if (resOrder.OrderCloseMark == 1)
                        {
                            resOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                            resOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                        }
                    }
                    else if (Client.IsEmpty() || "22,23".Split(',').Contains(Client.AppId))
                    {
                        // Orders on neither countdown path are dropped for a missing client or
                        // AppId "22" or "23"; other clients keep them without a countdown.
                        continue;
                    }
                    // The prompt quotes the window in minutes as the double's text, e.g. 120, 30
                    // or 1440.
                    resOrder.ConversionOrderTime = $"请在{ConversionOrderTime}分钟内点击“{skipTag}下单”转单";
                    resOrder.PayMentOrderTime = resOrder.ConversionOrderTime;
                    // State 1 gives WaitConfirm, switched to WaitPayment when switchMark is on,
                    // the app is 2 and PaymentState is not 3. State 2 gives WaitShipment
                    // (ExpressState 1, PaymentState 3) or Waitcomplete (ExpressState 2). State 3
                    // gives IsComplete and state 4 gives IsCancel.
                    switch (resOrder.OrderState)
                    {
                        case 1:
                            resOrder.OrderStateKey = "WaitConfirm";
                            resOrder.OrderStateName = " 待确认";
                            if (switchMark)
                            {
                                if (resOrder.PaymentState != 3 && currAppId == 2)
                                {
                                    resOrder.OrderStateKey = "WaitPayment";
                                    resOrder.OrderStateName = " 待付款";
                                }
                            }

                            break;
                        case 2:
                            if (resOrder.ExpressState == 1 && resOrder.PaymentState == 3)
                            {
                                resOrder.OrderStateKey = "WaitShipment";
                                resOrder.OrderStateName = " 待发货";
                            }
                            else if (resOrder.ExpressState == 2)
                            {
                                resOrder.OrderStateKey = "Waitcomplete";
                                resOrder.OrderStateName = " 待收货";
                            }
                            break;
                        case 3:
                            resOrder.OrderStateKey = "IsComplete";
                            resOrder.OrderStateName = "已完成";

                            break;
                        case 4:
                            resOrder.OrderStateKey = "IsCancel";
                            resOrder.OrderStateName = "已取消";
                            break;
                    }
                    // && binds tighter than ||. A disabled order that is not cancelled, or a
                    // state-1 order with OrderCloseTime at or below 0, shows as IsInvalid and is
                    // marked disabled. The second arm also catches orders kept despite Mark 1
                    // whose remaining time has run down to 0 or less.
                    if (resOrder.EnabledMark == 0 && item.OrderState != 4 || resOrder.OrderCloseTime <= 0 && item.OrderState == 1)
                    {
                        resOrder.OrderStateKey = "IsInvalid";
                        resOrder.OrderStateName = "已失效";
                        resOrder.EnabledMark = 0;
                    }

                    auGoldWeight = 0;
                    if (clerkConsumerModels.IsNotEmptyList())
                    {
                        // Clerk-consumer records are matched by UniqueId against OpenId here, not
                        // by OrderId as in GetResOrderList; the first match wins.
                        var clerkConsumerModel = clerkConsumerModels.Where(t => t.OpenId == item.UniqueId).FirstOrDefault();
                        if (clerkConsumerModel.IsNotEmpty())
                        {
                            resOrder.ClerkConsumerModel = clerkConsumerModel;
                        }
                    }
                    // An order with no matched record, some OrderFrom text and no UniqueId gets a
                    // placeholder record whose Contact is OrderFrom and whose OpenId is empty.
                    if (resOrder.ClerkConsumerModel.IsEmpty() && resOrder.OrderFrom.IsNotEmpty() && item.UniqueId.IsEmpty())
                    {
                        resOrder.ClerkConsumerModel = new ResClerkConsumerModel { OpenId = "", Contact = resOrder.OrderFrom };
                    }
                    resOrderLists.Add(resOrder);
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown unchanged, so callers never receive a partial list.
                throw;
            }
            return resOrderLists;

        }

        #endregion

        /// <summary>
        /// Same order-by-order build as ResToPlusOrderList, with the same skip rules, countdown,
        /// state and clerk-consumer handling. It has no price-mechanism lookup, no 999.9 text
        /// change and no search-product tags. Only the model gold weight of JT-category entries
        /// feeds auGoldWeight.
        /// </summary>
        public static List<ResPlusOrderListModel> ResToCustomPlusOrderList(IEnumerable<ClientOrderTocEntity> orderList, IEnumerable<ClientOrderEntryTocEntity> orderEntryTocEntities, List<CustomerPlusEntity> PlusEntities, List<CertificateCategoryEntity> Certificates, List<ResClerkConsumerModel> clerkConsumerModels, List<ClientAddPriceModel> ClientAddPriceList = null, RequestHead<ClientEntity> Client = null)
        {
            List<ResPlusOrderListModel> resOrderLists = new List<ResPlusOrderListModel>();
            try
            {
                // switchMark and currAppId are used only by the state-1 WaitPayment switch below.
                bool switchMark = new ZJCommonInfo(Client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "WxPayMark" }).Data.ToBool();
                int currAppId = StoreCommon.GetCurrAppId(Client);
                double auGoldWeight = 0;
                foreach (var item in orderList)
                {
                    auGoldWeight = 0;
                    ResPlusOrderListModel resOrder = new ResPlusOrderListModel();

                    resOrder.CustomerId = item.CustomerId;
                    resOrder.CommentMark = item.CommentState ?? 1;
                    resOrder.CommentMark = item.CommentState ?? 1;
                    // Header copying matches ResToPlusOrderList field for field, including the
                    // defaults of 1 and 0 for null values.
                    resOrder.AcceptType = item.AcceptAddress == null ? 0 : item.AcceptType.ToInt();
                    resOrder.DistributionState = item.DistributionState ?? 1;
                    resOrder.ExpressState = item.ExpressState ?? 1;
                    resOrder.GoldPrice = item.GoldPrice == null ? 0 : double.Parse(item.GoldPrice.ToString());

                    resOrder.OrderFrom = item.OrderFrom.IsEmpty() ? "来自" + item.AcceptName + "的订单" : resOrder.OrderFrom;
                    resOrder.OrderId = item.OrderId;
                    resOrder.OrderNo = item.OrderNo;
                    resOrder.OrderState = item.OrderState ?? 0;
                    resOrder.PaymentState = item.PaymentState ?? 0;
                    resOrder.TotalGoldWeight = item.TotalGoldWeight == null ? 0 : double.Parse(item.TotalGoldWeight.ToString());
                    resOrder.TotalQuantity = item.TotalQuantity == null ? 0 : double.Parse(item.TotalQuantity.ToString());
                    resOrder.EnabledMark = item.EnabledMark == null ? 0 : item.EnabledMark.Value;
                    resOrder.Description = item.Description;
                    resOrder.TotalSellPrice = item.TotalSellPrice == null ? 0 : double.Parse(Math.Round(item.TotalSellPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                    resOrder.OrderMessage = item.OrderMessage;

                    resOrder.CreateDate = item.CreateDate.ToDateTimeString();
                    resOrder.ConfirmDate = item.ConfirmDate.ToDateTimeString();
                    resOrder.OpenId = item.UniqueId;

                    // The stored entity's GoldTag gains "[WxPayMark]" under the same rule as in
                    // ResToPlusOrderList.
                    if (item.PaymentNo.IsNotEmpty() && item.PaymentMode.IsNotEmpty() && item.PaymentMode == "微信支付")
                    {
                        item.GoldTag += ((item.GoldTag.IsNotEmpty() ? "," : "") + "[WxPayMark]");
                    }
                    resOrder.Tags = item.GoldTag;

                    CommonMethod.Mapper(item, ref resOrder);

                    var orderEntries = orderEntryTocEntities.Where(t => t.OrderId == item.OrderId);
                    List<ResPlusOrderEntityModel> orderEntryEntitiess = new List<ResPlusOrderEntityModel>();
                    decimal certificatePrice = 0;
                    int dis = 0;
                    foreach (var model in orderEntries)
                    {
                        ResPlusOrderEntityModel entity = new ResPlusOrderEntityModel();
                        CommonMethod.Mapper(model, ref entity);

                        // Image URL, prices and quantity are built as in ResToPlusOrderList:
                        // config prefix and i500 suffix, two-place rounding, and "1" for a null
                        // quantity.
                        entity.GoodsImg = Config.GetValue("aliossUrl") + entity.GoodsImg + OssImage.i500;
                        entity.CostPrice = model.CostPrice != null ? Math.Round(model.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString() : "0";
                        entity.GoodsId = model.GoodsId;
                        entity.GoodsNo = model.GoodsNo;
                        entity.Parameters = model.Parameters;
                        entity.Quantity = model.Quantity != null ? model.Quantity.ToString() : "1";
                        entity.SellPrice = model.SellPrice != null ? Math.Round(model.SellPrice.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString() : "0";
                        entity.Title = model.Title;

                        entity.AddFee = !model.AddFee.IsEmpty() ? Math.Round(model.AddFee.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString().ToDouble() : 0;

                        // GoodsJson must parse to a product for every entry, since its fields are
                        // read unconditionally.
                        var product = model.GoodsJson.ToObject<ProductMainEntity>();
                        double goodsPrice = model.Fee.ToDouble();
                        double workFee = model.AddFee.ToDouble();

                        // Rounded to three places; JT-category entries add it to auGoldWeight, and
                        // a total of 1 or more gives the 30-minute window.
                        double goldWeight = Math.Round(model.GoldWeight.ToDouble(), 3, MidpointRounding.AwayFromZero);
                        if (product.CategoryId == EnumCategoryId.GoldTypeIdJT)
                        {
                            auGoldWeight += goldWeight;
                        }

                        goodsPrice = product.SaleFeePrice.ToDouble();
                        workFee = product.SaleOtherFeePrice.ToDouble();
                        // Stock prices win when StockJson parses; otherwise product prices feed
                        // FeeStr and AddFeeStr.
                        StockEntity stockEntity = model.StockJson.ToObject<StockEntity>();
                        if (stockEntity != null)
                        {
                            goodsPrice = stockEntity.SaleFeePrice.ToDouble();
                            workFee = stockEntity.SaleOtherFeePrice.ToDouble();
                        }
                        else
                        {
                            goodsPrice = product.SaleFeePrice.ToDouble();
                            workFee = product.SaleOtherFeePrice.ToDouble();
                        }

                        entity.ProcessFeeName = model.AddFeeName.IsEmpty() ? "精品工费" : model.AddFeeName;
                        entity.WorkFee = model.WorkFee.ToDouble();
                        entity.ProfitPrice = (Math.Round(model.SellPrice.ToDouble() - model.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero)).ToDouble();//? 纯利
                        entity.Fee = double.Parse(Math.Round(model.Fee.ToDouble(), 2, MidpointRounding.AwayFromZero).ToString());

                        entity.ShowFeeMark = 1;
                        entity.MainStoneMark = product.MainStoneMark.ToInt() == 1 ? 1 : 0;
                        entity.FeeStr = ConvertMethod.GetFeeStr(product.PriceMechanismId, goodsPrice, 2, 1, product.SaleFeePriceUnit.ToInt());
                        entity.AddFeeStr = ConvertMethod.GetAddFeeStr(product.PriceMechanismId, workFee, 2, 1, product.SaleOtherFeePriceUnit.ToInt());

                        certificatePrice += model.CertificatePrice ?? 0;
                        if (!(model.StockJson.IsEmpty()))
                        {
                            if (stockEntity.IsNotEmpty())
                            {
                                if (stockEntity.SizeStr != "0")
                                {
                                    entity.SizeStr = stockEntity.SizeStr;
                                }
                            }
                        }
                        entity.PriceMechanismType = ConvertMethod.GetPriceMechanismType(product.PriceMechanismId);
                        orderEntryEntitiess.Add(entity);
                    }
                    // dis is not incremented anywhere in this method, so GoldPrice becomes 0 only
                    // for an order with no entries; otherwise PLUSGoldPrice is shown.
                    if (dis == orderEntries.Count())
                    {
                        resOrder.GoldPrice = 0;
                    }
                    else
                    {
                        resOrder.GoldPrice = item.PLUSGoldPrice.ToDouble();
                    }
                    // Only the first three entries are kept for the list view.
                    resOrder.OrderEntry = orderEntryEntitiess.Take(3).ToList();// 默认加载三个

                    #region orderInfo
                    resOrder.OrderCategory = item.OrderCategory.ToInt();
                    resOrder.TotalProfitPrice = Math.Round(item.TotalSellPrice.ToDouble() - item.TotalCostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero);
                    if (item.TotalCouponPrice > 0)
                    {
                        resOrder.TotalCouponPrice = item.TotalCouponPrice.Value;
                    }
                    #endregion



                    CertificateCategoryEntity certificateCategory = null;
                    if (Certificates.IsNotEmptyList())
                    {
                        // The certificate is looked up through the customer's plus record and
                        // cleared again below when no entry has a certificate price.
                        var plus = PlusEntities.Where(t => t.CustomerId == item.CustomerId).FirstOrDefault();
                        if (plus != null && plus.PlusCertificateId.IsNotEmpty())
                        {
                            certificateCategory = Certificates.Where(t => t.CertificateCategoryId == plus.PlusCertificateId).FirstOrDefault();

                            resOrder.CertificateCategoryId = (certificateCategory?.CertificateCategoryId).IsEmpty() ? "" : certificateCategory.CertificateCategoryId;
                            resOrder.CertificateId = (certificateCategory?.CertificateCategoryId).IsEmpty() ? "" : certificateCategory.CertificateCategoryId;
                        }
                    }
                    if (certificatePrice == 0)
                    {
                        resOrder.CertificateCategoryId = "";
                        resOrder.CertificateId = "";
                    }


                    string skipTag = "平台";

                    double OrderCloseStartTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseStartTime"));
                    double OrderCloseEndTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseEndTime"));
                    double ConversionOrderTime = Util.Extensions.ToDouble(Util.Config.GetValue("ConversionOrderTime")) * 60;

                    // At 1 or more JT gold, the window becomes 30 minutes and the first countdown
                    // path applies even when PaymentState is not 1.
                    if (auGoldWeight >= 1)
                    {
                        ConversionOrderTime = 30;
                    }

                    if ((item.PaymentState == 1 || auGoldWeight >= 1) && item.OrderState == 1 && item.EnabledMark == 1)
                    {
                        RtCountdown rt = Utils.CheckCountdown_20210521(item.CreateDate.Value, ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                        // Mark 1 drops the order only for a missing client or AppId "22" or "23".
                        if (rt.Mark == 1 && (Client.IsEmpty() || "22,23".Split(',').Contains(Client.AppId)))
                        {
                            continue;
                        }
                        resOrder.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                        resOrder.OrderCloseMark = 1;
                        resOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                        resOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                        if (resOrder.OrderCloseMark == 1)
                        {
                            resOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                            resOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                        }

                    }
                    else if (item.OrderState == 1 && item.PaymentState == 3 && item.PaymentNo.IsNotEmpty() && item.EnabledMark == 1)
                    {
                        ConversionOrderTime = 60 * 24;

                        if (item.CreateDate.IsEmpty())
                        {
                            continue;
                        }

                        // Parsed from the CreateDate string; Mark 1 drops the order for every
                        // client on this path.
                        RtCountdown rt = Utils.CheckCountdown_20210521(DateTime.Parse(resOrder.CreateDate), ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                        if (rt.Mark == 1)
                        {
                            continue;
                        }
                        resOrder.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                        resOrder.OrderCloseMark = 1;
                        resOrder.OrderCloseStartTime = OrderCloseStartTime.ToString();
                        resOrder.OrderCloseEndTime = OrderCloseEndTime.ToString();
                        if (resOrder.OrderCloseMark == 1)
                        {
                            resOrder.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                            resOrder.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                        }
                    }
                    else if (Client.IsEmpty() || "22,23".Split(',').Contains(Client.AppId))
                    {
                        // Orders on neither countdown path are dropped only for a missing client
                        // or AppId "22" or "23".
                        continue;
                    }
                    resOrder.ConversionOrderTime = $"请在{ConversionOrderTime}分钟内点击“{skipTag}下单”转单";
                    resOrder.PayMentOrderTime = resOrder.ConversionOrderTime;
                    // Same state mapping as ResToPlusOrderList, including the app-2 WaitPayment
                    // switch.
                    switch (resOrder.OrderState)
                    {
                        case 1:
                            resOrder.OrderStateKey = "WaitConfirm";
                            resOrder.OrderStateName = " 待确认";
                            if (switchMark)
                            {
                                if (resOrder.PaymentState != 3 && currAppId == 2)
                                {
                                    resOrder.OrderStateKey = "WaitPayment";
                                    resOrder.OrderStateName = " 待付款";
                                }
                            }

                            break;
                        case 2:
                            if (resOrder.ExpressState == 1 && resOrder.PaymentState == 3)
                            {
                                resOrder.OrderStateKey = "WaitShipment";
                                resOrder.OrderStateName = " 待发货";
                            }
                            else if (resOrder.ExpressState == 2)
                            {
                                resOrder.OrderStateKey = "Waitcomplete";
                                resOrder.OrderStateName = " 待收货";
                            }
                            break;
                        case 3:
                            resOrder.OrderStateKey = "IsComplete";
                            resOrder.OrderStateName = "已完成";

                            break;
                        case 4:
                            resOrder.OrderStateKey = "IsCancel";
                            resOrder.OrderStateName = "已取消";
                            break;
                    }
                    // A disabled, non-cancelled order, or a state-1 order whose OrderCloseTime is
                    // 0 or less, becomes IsInvalid and disabled.
                    if (resOrder.EnabledMark == 0 && item.OrderState != 4 || resOrder.OrderCloseTime <= 0 && item.OrderState == 1)
                    {
                        resOrder.OrderStateKey = "IsInvalid";
                        resOrder.OrderStateName = "已失效";
                        resOrder.EnabledMark = 0;
                    }

                    auGoldWeight = 0;
                    if (clerkConsumerModels.IsNotEmptyList())
                    {
                        // Matched by UniqueId; the placeholder below uses OrderFrom when nothing
                        // matched and UniqueId is empty.
                        var clerkConsumerModel = clerkConsumerModels.Where(t => t.OpenId == item.UniqueId).FirstOrDefault();
                        if (clerkConsumerModel.IsNotEmpty())
                        {
                            resOrder.ClerkConsumerModel = clerkConsumerModel;
                        }
                    }
                    if (resOrder.ClerkConsumerModel.IsEmpty() && resOrder.OrderFrom.IsNotEmpty() && item.UniqueId.IsEmpty())
                    {
                        resOrder.ClerkConsumerModel = new ResClerkConsumerModel { OpenId = "", Contact = resOrder.OrderFrom };
                    }
                    resOrderLists.Add(resOrder);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return resOrderLists;

        }

        /// <summary>
        /// Fills one order's detail model, passed by ref, and returns that same object. Header
        /// fields come from Mapper, followed by the WxPayMark tag, the receiving address, comment
        /// data and every entry with no cap on their number. Base gold prices come from
        /// winGoldPriceList under a key chosen by each product's price mechanism. The countdown is
        /// handed to OwnDataConvert.GetOrderCountdown with the JT gold total.
        /// </summary>
        public static ResPlusOrderEntry ResToPlusOrderEntry(ClientOrderTocEntity order, IEnumerable<ClientOrderEntryTocEntity> orderEntryList, CertificateCategoryEntity Certificate, List<ResGetGoldPrice> winGoldPriceList,
            List<ResClerkConsumerModel> resClerkConsumerModels, ref ResPlusOrderEntry resOrderEntry)
        {
            CommonMethod.Mapper(order, ref resOrderEntry);

            // The stored order's GoldTag gains "[WxPayMark]" for WeChat-paid orders with a payment
            // number, with a comma only if the tag already had text.
            if (order.PaymentNo.IsNotEmpty() && order.PaymentMode.IsNotEmpty() && order.PaymentMode == "微信支付")
            {
                order.GoldTag += ((order.GoldTag.IsNotEmpty() ? "," : "") + "[WxPayMark]");
            }
            resOrderEntry.Tags = order.GoldTag;

            resOrderEntry.Accept = new OutAccept
            {
                AcceptAddress = order.AcceptAddress,
                AcceptCity = order.AcceptCity,
                AcceptCounty = order.AcceptCounty,
                AcceptMobile = order.AcceptMobile,
                AcceptName = order.AcceptName,
                AcceptProvince = order.AcceptProvince,
                AcceptStreet = order.AcceptStreet,
            };

            resOrderEntry.CommentDate = order.CommentDate.DateToString();
            // Null CommentState and CommentStar become 0 here, while the list builders default
            // CommentState to 1.
            resOrderEntry.CommentMark = order.CommentState.HasValue ? order.CommentState.Value : 0;
            resOrderEntry.CommentStar = order.CommentStar.HasValue ? order.CommentStar.Value : 0;

            PlusOrderEntry plusOrderEntryList = new PlusOrderEntry();

            List<PlusOrderEntry> orderEntrys = new List<PlusOrderEntry>();
            decimal certificatePrice = 0;
            double auGoldWeight = 0;

            decimal shopAddFee = order.ShopAddFee != null ? order.ShopAddFee.Value : 0;

            DataCenterV2 dataCenterV2 = new DataCenterV2();
            PriceMechanismUtil priceMechanismUtil = new PriceMechanismUtil();

            // Price mechanisms are loaded for the order's own CustomerId, together with the shared
            // per-gold-type table used when a mechanism has no GoldTypePriceBase.
            var allPriceMechanismModel = dataCenterV2.GetAllPriceMechanismList(order.CustomerId);
            var commonV2GoldTypePriceAddEntity = dataCenterV2.GetCommonV2GoldTypePriceAdd();

            bool four9ToThree9Mark = order.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;
            foreach (var item in orderEntryList)
            {
                PlusOrderEntry orderEntry = new PlusOrderEntry();
                // Money fields round to two places and GoldWeight to three; null gives 0, and a
                // null Quantity gives 0 rather than the list builders' "1".
                orderEntry.AddFee = item.AddFee == null ? 0 : double.Parse(Math.Round(item.AddFee.Value, 2, MidpointRounding.AwayFromZero).ToString());
                orderEntry.Barcode = item.Barcode;
                orderEntry.CostPrice = item.CostPrice == null ? 0 : double.Parse(Math.Round(item.CostPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                orderEntry.DiscountedPrice = item.DiscountedPrice == null ? 0 : double.Parse(Math.Round(item.DiscountedPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                orderEntry.GoldWeight = item.GoldWeight == null ? 0 : double.Parse(Math.Round(item.GoldWeight.Value, 3, MidpointRounding.AwayFromZero).ToString());

                orderEntry.GoodsId = item.GoodsId;
                orderEntry.GoodsImg = Config.GetValue("aliossUrl") + item.GoodsImg + OssImage.i500;
                orderEntry.GoodsNo = item.GoodsNo;
                orderEntry.OrderEntryId = item.OrderEntryId;
                orderEntry.Title = item.Title;
                orderEntry.Parameters = item.Parameters;
                orderEntry.Quantity = item.Quantity.HasValue ? item.Quantity.Value : 0;

                orderEntry.SellPrice = item.SellPrice == null ? 0 : double.Parse(Math.Round(item.SellPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());

                // plusOrderEntryList is assigned this entry; some price fields below are set
                // through it and others through orderEntry.
                plusOrderEntryList = orderEntry;

                var stockEntity = item.StockJson.ToObject<StockEntity>();

                var product = item.GoodsJson.ToObject<ProductMainEntity>();

                double goodsPrice = item.Fee.ToDouble();
                double workFee = item.AddFee.ToDouble();

                goodsPrice = product.SaleFeePrice.ToDouble();
                workFee = product.SaleOtherFeePrice.ToDouble();

                // gold is the stock weight to three places, or 0 without stock; it drives
                // GoodsPrice and, for JT-category products, the countdown total.
                double gold = stockEntity?.GoldWeight.ToDouble(3) ?? 0;
                if (product.CategoryId == EnumCategoryId.GoldTypeIdJT)
                {
                    auGoldWeight += gold;
                }

                if (stockEntity != null)
                {
                    goodsPrice = stockEntity.SaleFeePrice.ToDouble();
                    workFee = stockEntity.SaleOtherFeePrice.ToDouble();

                    // With stock, the stock weight replaces the GoldWeight rounded from the entry
                    // row.
                    plusOrderEntryList.GoldWeight = stockEntity.GoldWeight.ToDouble(3);
                }
                else
                {
                    goodsPrice = product.SaleFeePrice.ToDouble();
                    workFee = product.SaleOtherFeePrice.ToDouble();
                }

                double WinGoldPrice = 0;

                // A product with BuyCategoryId resolves its mechanism through PriceMechanismUtil,
                // passing the order's 999.9 flag. A missing GoldTypePriceBase falls back to the
                // shared entry for the product's gold type, and that key picks the base price.
                if (product.BuyCategoryId.IsNotEmpty())
                {
                    AllPriceMechanismList allPriceMechanismList = priceMechanismUtil.GetPriceMechanismDetails(allPriceMechanismModel, product.BuyCategoryId, product.GoldTypeId, four9ToThree9Mark);
                    allPriceMechanismList.GoldTypePriceBase = allPriceMechanismList.GoldTypePriceBase ?? commonV2GoldTypePriceAddEntity.FirstOrDefault(n => n.GoldTypeId == product.GoldTypeId)?.GoldTypePriceBase;
                    WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, allPriceMechanismList.GoldTypePriceBase);
                }
                else
                {
                    // Without BuyCategoryId the key depends on the mechanism: "BaseAU" by default,
                    // "BasePT" for PT950 and PT950B, "BasePT999" for PT999 and "AU750" for AU750.
                    WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BaseAU");
                    if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                    {
                        WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BasePT");
                    }
                    if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                    {
                        WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BasePT999");
                    }
                    if (product.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                    {
                        WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "AU750");
                    }
                }


                plusOrderEntryList.WorkFee = item.WorkFee.ToDouble();
                // A null Fee falls back to the order's ShopAddFee; otherwise Fee is rounded to one
                // place, e.g. 12.36 becomes 12.4.
                plusOrderEntryList.Fee = item.Fee == null ? shopAddFee.ToDouble() : double.Parse(Math.Round(item.Fee.Value, 1, MidpointRounding.AwayFromZero).ToString());
                plusOrderEntryList.Title = item.Title;

                // Stock gold weight times base price, e.g. 3.5 × 450 = 1575, or 0 for the
                // mechanisms GetGoodsPrice excludes.
                plusOrderEntryList.GoodsPrice = GetGoodsPrice(gold, WinGoldPrice, product.PriceMechanismId);
                plusOrderEntryList.ProcessFeeName = item.AddFeeName.IsEmpty() ? "精品工费" : item.AddFeeName;
                plusOrderEntryList.ProfitPrice = (Math.Round(item.SellPrice.ToDouble() - item.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero)).ToDouble();//? 纯利
                plusOrderEntryList.ShowFeeMark = 1;

                orderEntry.MainStoneMark = product.MainStoneMark.ToInt() == 1 ? 1 : 0;
                orderEntry.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product.SpecialMark);
                // The mark from GetPriceMechanismMark counts only when the product's
                // StockShowModel is "1".
                orderEntry.PriceMechanismMark = GetPriceMechanismMark(product.PriceMechanismId);
                if (product.StockShowModel != "1")
                {
                    orderEntry.PriceMechanismMark = 0;
                }
                orderEntry.FeeStr = ConvertMethod.GetFeeStr(product.PriceMechanismId, goodsPrice, 2, 1, product.SaleFeePriceUnit.ToInt());
                orderEntry.AddFeeStr = ConvertMethod.GetAddFeeStr(product.PriceMechanismId, workFee, 2, 1, product.SaleOtherFeePriceUnit.ToInt());

                // extraPrice adds accessory and other fees. GetGoodsStr receives it with the goods
                // price, the work fee and the certificate's GoldMark, which is 0 without a
                // certificate.
                double extraPrice = item.AccessoryFeePrice.ToDouble() + item.OtherFeePrice.ToDouble();

                orderEntry.GoodsStr = ConvertMethod.GetGoodsStr(product.PriceMechanismId, orderEntry.GoodsPrice, orderEntry.WorkFee, 0, Certificate == null ? 0 : Certificate.GoldMark.ToInt(), extraPrice, 0, 0, 0);

                // Totals grow by value times quantity and are added onto whatever the passed-in
                // model already holds, e.g. WorkFee 20 with Quantity 2 adds 40.
                resOrderEntry.TotalWorkFee += orderEntry.WorkFee * orderEntry.Quantity;
                var certificatePrice1 = item.CertificatePrice != null ? item.CertificatePrice.Value.ToDouble() : 0;
                resOrderEntry.TotalCertificatePrice += certificatePrice1 * orderEntry.Quantity;
                orderEntry.NoStockMark = ConvertMethod.GetNoStockMark(product.PriceMechanismId);

                orderEntry.PriceMechanismType = ConvertMethod.GetPriceMechanismType(product.PriceMechanismId);
                if (!(item.StockJson.IsEmpty()))
                {
                    if (stockEntity.IsNotEmpty())
                    {
                        if (stockEntity.SizeStr != "0")
                        {
                            orderEntry.SizeStr = stockEntity.SizeStr;
                        }
                    }
                }
                orderEntrys.Add(orderEntry);

                certificatePrice += (item.CertificatePrice ?? 0) * orderEntry.Quantity;
            }

            resOrderEntry.OrderEntry = orderEntrys;

            // The countdown is computed once after all entries, from the filled model and the JT
            // gold total.
            OwnDataConvert.GetOrderCountdown(resOrderEntry, auGoldWeight);

            if (resClerkConsumerModels.IsNotEmptyList())
            {
                // Matched by UniqueId; an order with OrderFrom text and no UniqueId falls back to
                // a placeholder below.
                var clerkConsumerModel = resClerkConsumerModels.Where(t => t.OpenId == order.UniqueId).FirstOrDefault();
                if (clerkConsumerModel.IsNotEmpty())
                {
                    resOrderEntry.ClerkConsumerModel = clerkConsumerModel;
                }
            }
            if (resOrderEntry.ClerkConsumerModel.IsEmpty() && order.OrderFrom.IsNotEmpty() && order.UniqueId.IsEmpty())
            {
                resOrderEntry.ClerkConsumerModel = new ResClerkConsumerModel { OpenId = "", Contact = order.OrderFrom };
            }

            return resOrderEntry;
        }

        /// <summary>
        /// Builds the full detail model for one order, also passed by ref and returned. Entries are
        /// built as in ResToPlusOrderEntry. For app 2 with a client, each entry's mechanism is
        /// resolved from the requesting customer's details to choose the base price, which may zero
        /// GoldWeight on the stored entries and count the entry toward hiding the gold price.
        /// Certificate, countdown, state and clerk-consumer are set here directly.
        /// </summary>
        public static ResPlusOrderModel GetResPlusOrderModel(ClientOrderTocEntity order, IEnumerable<ClientOrderEntryTocEntity> orderEntryList, CertificateCategoryEntity Certificate, List<ResGetGoldPrice> winGoldPriceList,
    List<ResClerkConsumerModel> resClerkConsumerModels, ref ResPlusOrderModel resOrderEntry, List<ClientAddPriceModel> ClientAddPriceList = null, RequestHead<ClientEntity> Client = null, List<SearchProductMainModel> searchProducts = null)
        {
            CommonMethod.Mapper(order, ref resOrderEntry);
            int currAppId = StoreCommon.GetCurrAppId(Client);

            resOrderEntry.Accept = new OutAccept
            {
                AcceptAddress = order.AcceptAddress,
                AcceptCity = order.AcceptCity,
                AcceptCounty = order.AcceptCounty,
                AcceptMobile = order.AcceptMobile,
                AcceptName = order.AcceptName,
                AcceptProvince = order.AcceptProvince,
                AcceptStreet = order.AcceptStreet,
            };
            resOrderEntry.OpenId = order.UniqueId;
            resOrderEntry.OrderCategory = order.OrderCategory;
            resOrderEntry.CommentDate = order.CommentDate.DateToString();
            resOrderEntry.CommentMark = order.CommentState.HasValue ? order.CommentState.Value : 0;
            resOrderEntry.CommentStar = order.CommentStar.HasValue ? order.CommentStar.Value : 0;
            // An empty OrderFrom becomes a label built from AcceptName; otherwise the order's own
            // text is kept.
            resOrderEntry.OrderFrom = order.OrderFrom.IsEmpty() ? "来自" + order.AcceptName + "的订单" : order.OrderFrom;
            PlusOrderEntry plusOrderEntryList = new PlusOrderEntry();

            List<PlusOrderEntry> orderEntrys = new List<PlusOrderEntry>();
            decimal certificatePrice = 0;
            double auGoldWeight = 0;

            // ShopAddFee is the fallback for entries whose Fee is null.
            decimal shopAddFee = order.ShopAddFee != null ? order.ShopAddFee.Value : 0;

            if (order.PaymentNo.IsNotEmpty() && order.PaymentMode.IsNotEmpty() && order.PaymentMode == "微信支付")
            {
                order.GoldTag += ((order.GoldTag.IsNotEmpty() ? "," : "") + "[WxPayMark]");
            }
            resOrderEntry.Tags = order.GoldTag;

            int dis = 0;

            PriceMechanismUtil priceMechanismUtil = new PriceMechanismUtil();
            // Details are loaded for Client.Data.CustomerId; with no client data the list is empty
            // and every lookup below finds nothing.
            var allPriceMechanismModel = Client?.Data == null ? new List<AllPriceMechanismModel>() : new DataCenterV2().GetAllPriceMechanismDetails(Client.Data.CustomerId);
            var commonV2GoldTypePriceAddEntity = new DataCenterV2().GetCommonV2GoldTypePriceAdd();

            foreach (var item in orderEntryList)
            {
                PlusOrderEntry orderEntry = new PlusOrderEntry();
                orderEntry.AddFee = item.AddFee == null ? 0 : double.Parse(Math.Round(item.AddFee.Value, 2, MidpointRounding.AwayFromZero).ToString());
                orderEntry.Barcode = item.Barcode;
                orderEntry.CostPrice = item.CostPrice == null ? 0 : double.Parse(Math.Round(item.CostPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                orderEntry.DiscountedPrice = item.DiscountedPrice == null ? 0 : double.Parse(Math.Round(item.DiscountedPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());
                orderEntry.GoldWeight = item.GoldWeight == null ? 0 : double.Parse(Math.Round(item.GoldWeight.Value, 3, MidpointRounding.AwayFromZero).ToString());

                orderEntry.GoodsId = item.GoodsId;
                orderEntry.GoodsImg = Config.GetValue("aliossUrl") + item.GoodsImg + OssImage.i500;
                orderEntry.GoodsNo = item.GoodsNo;
                orderEntry.OrderEntryId = item.OrderEntryId;
                orderEntry.Title = item.Title;
                orderEntry.Parameters = item.Parameters;
                orderEntry.Quantity = item.Quantity.HasValue ? item.Quantity.Value : 0;

                orderEntry.SellPrice = item.SellPrice == null ? 0 : double.Parse(Math.Round(item.SellPrice.Value, 2, MidpointRounding.AwayFromZero).ToString());

                plusOrderEntryList = orderEntry;

                var stockEntity = item.StockJson.ToObject<StockEntity>();

                var product = item.GoodsJson.ToObject<ProductMainEntity>();

                double goodsPrice = item.Fee.ToDouble();
                double workFee = item.AddFee.ToDouble();

                goodsPrice = product.SaleFeePrice.ToDouble();
                workFee = product.SaleOtherFeePrice.ToDouble();

                // gold is the stock weight or 0, and it is the weight GetGoodsPrice uses.
                var gold = stockEntity != null ? stockEntity.GoldWeight.ToDouble(3) : 0;

                double WinGoldPrice = 0;


                if (stockEntity != null)
                {
                    goodsPrice = stockEntity.SaleFeePrice.ToDouble();
                    workFee = stockEntity.SaleOtherFeePrice.ToDouble();

                    plusOrderEntryList.GoldWeight = stockEntity.GoldWeight.ToDouble(3);
                }
                else
                {
                    goodsPrice = product.SaleFeePrice.ToDouble();
                    workFee = product.SaleOtherFeePrice.ToDouble();
                }

                AllPriceMechanismModel allPriceMechanismList = new AllPriceMechanismModel();
                // Outside app 2, or without a client, WinGoldPrice stays 0, so GoodsPrice is 0 for
                // every entry.
                if (Client.IsNotEmpty() && currAppId == 2)
                {
                    if (order.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false)
                    {
                        if (product.GoldTypeId == EnumGoldType.GoldTypeId9999)
                        {
                            orderEntry.Title = orderEntry.Title.Replace("足金999.9", "足金999");
                            orderEntry.Parameters = orderEntry.Parameters.Replace("足金999.9", "足金999");
                            // Tags are taken again from GoldTag, which already includes any
                            // WxPayMark appended above.
                            resOrderEntry.Tags = order.GoldTag;
                        }
                    }

                    dynamic data1 = item.GoodsJson.ToObject<object>();
                    // BuyCategoryId is read without ?. here, so GoodsJson must parse to an object
                    // on this path.
                    string priceAddId = data1.BuyCategoryId;
                    if (priceAddId.IsEmpty())
                    {
                        // Without BuyCategoryId the stored entry's GoldWeight is set to 0, and the
                        // base price key is chosen by mechanism as in ResToPlusOrderEntry.
                        item.GoldWeight = 0;
                        WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BaseAU");
                        if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950 || product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT950B)
                        {
                            WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BasePT");
                        }
                        if (product.PriceMechanismId == EnumPriceMechanism.PriceMechanismPT999)
                        {
                            WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "BasePT999");
                        }
                        if (product.PriceMechanismId == EnumPriceMechanism.AU750PriceMechanism)
                        {
                            WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, "AU750");
                        }

                    }
                    else
                    {
                        // Ids are compared case-insensitively. A single match is taken, and
                        // otherwise the entry's GoldTypeId narrows the choice; no match leaves the
                        // variable null.
                        if (allPriceMechanismModel.Count(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()) == 1)
                        {
                            allPriceMechanismList = allPriceMechanismModel.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).FirstOrDefault();
                        }
                        else
                        {
                            allPriceMechanismList = allPriceMechanismModel.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper() && n.GoldTypeId == item.GoldTypeId).FirstOrDefault();
                        }

                        if (allPriceMechanismList != null)
                        {
                            // A mechanism without GoldTypePriceBase takes it from the shared table
                            // by the product's gold type; with no mechanism, the same fallback key
                            // is used directly for the base price.
                            allPriceMechanismList.GoldTypePriceBase = allPriceMechanismList.GoldTypePriceBase ?? commonV2GoldTypePriceAddEntity.FirstOrDefault(n => n.GoldTypeId == product.GoldTypeId)?.GoldTypePriceBase;
                        }
                        WinGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, allPriceMechanismList?.GoldTypePriceBase ?? commonV2GoldTypePriceAddEntity.FirstOrDefault(n => n.GoldTypeId == product.GoldTypeId)?.GoldTypePriceBase);

                        if (allPriceMechanismList != null)
                        {
                            // GoldWeightShopMark 0 zeroes item.GoldWeight, which the mode 3 test
                            // below then reads as 0.
                            if (allPriceMechanismList.GoldWeightShopMark == 0)
                            {
                                item.GoldWeight = 0;
                            }
                            // Mode 2 counts the entry. Mode 3 counts it when the entry's gold
                            // weight is at or below GroupGoldWeight, so 3 against 5 counts and 6
                            // against 5 does not. A null on either side makes the comparison
                            // false.
                            if ((allPriceMechanismList?.PriceAddMode == 2) || (allPriceMechanismList != null && allPriceMechanismList.PriceAddMode == 3 && item.GoldWeight.ToDecimalOrNull() <= allPriceMechanismList.GroupGoldWeight))
                            {
                                dis += 1;
                            }
                        }
                    }

                }

                orderEntry.WorkFee = item.WorkFee.ToDouble();
                orderEntry.Fee = item.Fee == null ? shopAddFee.ToDouble() : double.Parse(Math.Round(item.Fee.Value, 1, MidpointRounding.AwayFromZero).ToString());
                // Gold weight from stock times the chosen base price, rounded to two places.
                orderEntry.GoodsPrice = GetGoodsPrice(gold, WinGoldPrice, product.PriceMechanismId);
                orderEntry.ProcessFeeName = item.AddFeeName.IsEmpty() ? "精品工费" : item.AddFeeName;

                orderEntry.ProfitPrice = (Math.Round(item.SellPrice.ToDouble() - item.CostPrice.ToDouble(), 2, MidpointRounding.AwayFromZero)).ToDouble();//? 纯利
                orderEntry.ShowFeeMark = 1;
                // mark drives the search-product text and tag change below.
                var mark = (order.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false);
                if (searchProducts.IsNotEmptyList())
                {
                    var searchProductMainModel = searchProducts.FirstOrDefault(t => t.ProductId == orderEntry.GoodsId);
                    if (searchProductMainModel != null)
                    {

                        if (mark && searchProductMainModel.Four9ToThree9Mark == 1)
                        {
                            orderEntry.Title = orderEntry.Title.Replace("足金999.9", "足金999");
                            orderEntry.Parameters = orderEntry.Parameters.Replace("足金999.9", "足金999");
                            orderEntry.Tags = TjCommon.GetTagNames(searchProductMainModel.TagsStr?.Replace("999.9,", "999,"));
                        }
                        else
                        {
                            orderEntry.Tags = TjCommon.GetTagNames(searchProductMainModel.TagsStr);
                        }
                        if (searchProductMainModel.CategoryId == EnumCategoryId.GoldTypeIdJT)
                        {
                            auGoldWeight += orderEntry.GoldWeight.ToDouble(3);
                        }

                        // Only entries not counted by the mode tests above reach this check, so
                        // each entry adds to dis at most once. The outer test excludes mode 2, so
                        // only the mode 3 arm can fire: item weight 8 above GroupGoldWeight 5,
                        // with MinGoldWeight 10, counts because 5 < 10.
                        if (allPriceMechanismList != null && !((allPriceMechanismList.PriceAddMode == 2) || (allPriceMechanismList.PriceAddMode == 3 && item.GoldWeight.ToDecimalOrNull() <= allPriceMechanismList.GroupGoldWeight)))
                        {
                            if ((allPriceMechanismList != null && allPriceMechanismList.PriceAddMode == 2) || (allPriceMechanismList != null && allPriceMechanismList.PriceAddMode == 3 && allPriceMechanismList.GroupGoldWeight.ToDouble() < searchProductMainModel.MinGoldWeight.ToDouble()))
                            {
                                dis += 1;
                            }
                        }
                    }
                }

                orderEntry.MainStoneMark = product.MainStoneMark.ToInt() == 1 ? 1 : 0;
                orderEntry.SpecialMark = ConvertMethod.GetSpecialMark(product.PriceMechanismId, product?.SpecialMark);
                orderEntry.PriceMechanismMark = GetPriceMechanismMark(product?.PriceMechanismId);
                if (product.StockShowModel != "1")
                {
                    orderEntry.PriceMechanismMark = 0;
                }
                orderEntry.FeeStr = ConvertMethod.GetFeeStr(product.PriceMechanismId, goodsPrice, 2, 1, product.SaleFeePriceUnit.ToInt());
                orderEntry.AddFeeStr = ConvertMethod.GetAddFeeStr(product.PriceMechanismId, workFee, 2, 1, product.SaleOtherFeePriceUnit.ToInt());

                // Here the extra price is the entry model's AccessoryFeePrice alone.
                orderEntry.GoodsStr = ConvertMethod.GetGoodsStr(product.PriceMechanismId, orderEntry.GoodsPrice, orderEntry.WorkFee, 0, Certificate == null ? 0 : Certificate.GoldMark.ToInt(), (orderEntry.AccessoryFeePrice), 0, 0, 0);

                resOrderEntry.TotalWorkFee += orderEntry.WorkFee * orderEntry.Quantity;
                var certificatePrice1 = item.CertificatePrice != null ? item.CertificatePrice.Value.ToDouble() : 0;
                resOrderEntry.TotalCertificatePrice += certificatePrice1 * orderEntry.Quantity;
                orderEntry.NoStockMark = ConvertMethod.GetNoStockMark(product.PriceMechanismId);

                orderEntry.PriceMechanismType = ConvertMethod.GetPriceMechanismType(product.PriceMechanismId);
                if (!(item.StockJson.IsEmpty()))
                {
                    if (stockEntity.IsNotEmpty())
                    {
                        if (stockEntity.SizeStr != "0")
                        {
                            orderEntry.SizeStr = stockEntity.SizeStr;
                        }
                    }
                }
                orderEntrys.Add(orderEntry);

                // certificatePrice weighs each certificate price by quantity, so two entries with
                // 0 leave it at 0.
                certificatePrice += (item.CertificatePrice ?? 0) * orderEntry.Quantity;
            }

            resOrderEntry.OrderEntry = orderEntrys;


            // Compared with the full count of orderEntryList. All entries counted, or no entries
            // at all, gives GoldPrice 0; otherwise the mapped PLUSGoldPrice is used.
            if (dis == orderEntryList.Count())
            {
                resOrderEntry.GoldPrice = 0;
            }
            else
            {
                resOrderEntry.GoldPrice = resOrderEntry.PLUSGoldPrice;
            }
            #region orderInfo
            // The certificate is the one passed in; its id survives only if some entry has a
            // non-zero certificate price.
            if (Certificate != null)
            {
                resOrderEntry.CertificateCategoryId = Certificate.CertificateCategoryId ?? "";
                resOrderEntry.CertificateId = Certificate.CertificateCategoryId ?? "";
            }
            if (certificatePrice == 0)
            {
                resOrderEntry.CertificateCategoryId = "";
                resOrderEntry.CertificateId = "";
            }

            #endregion


            string skipTag = "平台";

            double OrderCloseStartTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseStartTime"));
            double OrderCloseEndTime = Util.Extensions.ToDouble(Util.Config.GetValue("OrderCloseEndTime"));
            // The config window in hours becomes minutes; a JT gold total of 1 or more replaces it
            // with 30.
            double ConversionOrderTime = Util.Extensions.ToDouble(Util.Config.GetValue("ConversionOrderTime")) * 60;

            if (auGoldWeight >= 1)
            {
                ConversionOrderTime = 30;
            }

            // Same two countdown paths as the list builders, but nothing is skipped: Mark is
            // ignored, and CreateDate must have a value on both paths.
            if ((order.PaymentState == 1 || auGoldWeight >= 1) && order.OrderState == 1 && order.EnabledMark == 1)
            {
                RtCountdown rt = Utils.CheckCountdown_20210521(order.CreateDate.Value, ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                resOrderEntry.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                resOrderEntry.OrderCloseMark = 1;
                resOrderEntry.OrderCloseStartTime = OrderCloseStartTime.ToString();
                resOrderEntry.OrderCloseEndTime = OrderCloseEndTime.ToString();
                if (resOrderEntry.OrderCloseMark == 1)
                {
                    resOrderEntry.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                    resOrderEntry.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                }

            }
            else if (order.OrderState == 1 && order.PaymentState == 3 && order.PaymentNo.IsNotEmpty() && order.EnabledMark == 1)
            {
                // PaymentState 3 with a PaymentNo gets 1440 minutes.
                ConversionOrderTime = 60 * 24;
                RtCountdown rt = Utils.CheckCountdown_20210521(order.CreateDate.Value, ConversionOrderTime, OrderCloseStartTime, OrderCloseEndTime);
                resOrderEntry.OrderCloseTime = Math.Round(rt.CountdownMinutes * 60, 0, MidpointRounding.AwayFromZero);
                resOrderEntry.OrderCloseMark = 1;
                resOrderEntry.OrderCloseStartTime = OrderCloseStartTime.ToString();
                resOrderEntry.OrderCloseEndTime = OrderCloseEndTime.ToString();
                if (resOrderEntry.OrderCloseMark == 1)
                {
                    resOrderEntry.OrderCloseStartTime = DateTime.Now.Date.AddHours(OrderCloseStartTime).ToLongTimeString();
                    resOrderEntry.OrderCloseEndTime = DateTime.Now.Date.AddHours(OrderCloseEndTime).AddMilliseconds(-1).ToLongTimeString();
                }

            }
            // The prompt quotes the window in minutes, e.g. 120, 30 or 1440.
            resOrderEntry.ConversionOrderTime = $"请在{ConversionOrderTime}分钟内点击“{skipTag}下单”转单";
            resOrderEntry.PayMentOrderTime = resOrderEntry.ConversionOrderTime;

            switch (resOrderEntry.OrderState)
            {
                case 1:
                    resOrderEntry.OrderStateKey = "WaitConfirm";
                    resOrderEntry.OrderStateName = " 待确认";
                    // Any state-1 order not at PaymentState 3 shows WaitPayment here, with no
                    // switchMark or app check.
                    if (resOrderEntry.PaymentState != 3)
                    {
                        resOrderEntry.OrderStateKey = "WaitPayment";
                        resOrderEntry.OrderStateName = " 待付款";
                    }
                    break;
                case 2:
                    if (resOrderEntry.ExpressState == 1 && resOrderEntry.PaymentState == 3)
                    {
                        resOrderEntry.OrderStateKey = "WaitShipment";
                        resOrderEntry.OrderStateName = " 待发货";
                    }
                    else if (resOrderEntry.ExpressState == 2)
                    {
                        resOrderEntry.OrderStateKey = "Waitcomplete";
                        resOrderEntry.OrderStateName = " 待收货";
                    }
                    break;
                case 3:
                    resOrderEntry.OrderStateKey = "IsComplete";
                    resOrderEntry.OrderStateName = "已完成";

                    break;
                case 4:
                    resOrderEntry.OrderStateKey = "IsCancel";
                    resOrderEntry.OrderStateName = "已取消";
                    break;
            }
            // A disabled, non-cancelled order, or a state-1 order whose OrderCloseTime is 0 or
            // less, becomes IsInvalid and disabled. An order on neither countdown path keeps
            // whatever OrderCloseTime Mapper gave it.
            if (resOrderEntry.EnabledMark == 0 && resOrderEntry.OrderState != 4 || resOrderEntry.OrderCloseTime <= 0 && resOrderEntry.OrderState == 1)
            {
                resOrderEntry.OrderStateKey = "IsInvalid";
                resOrderEntry.OrderStateName = "已失效";
                resOrderEntry.EnabledMark = 0;
            }
            if (resClerkConsumerModels.IsNotEmptyList())
            {
                var clerkConsumerModel = resClerkConsumerModels.Where(t => t.OpenId == order.UniqueId).FirstOrDefault();
                if (clerkConsumerModel.IsNotEmpty())
                {
                    resOrderEntry.ClerkConsumerModel = clerkConsumerModel;
                }
            }
            if (resOrderEntry.ClerkConsumerModel.IsEmpty() && order.OrderFrom.IsNotEmpty() && order.UniqueId.IsEmpty())
            {
                resOrderEntry.ClerkConsumerModel = new ResClerkConsumerModel { OpenId = "", Contact = order.OrderFrom };
            }
            return resOrderEntry;
        }

        /// <summary>
        /// Multiplies weight by base price and rounds to two places half away from zero, so 2.5 and
        /// 400 give 1000 and a weight of 0 gives 0. The unit, TL, IP, YS and LZ mechanisms return 0
        /// whatever the weight.
        /// </summary>
        public static double GetGoodsPrice(double GoldWeight, double GoldPrice, string PriceMechanismId)
        {
            double GoodsPrice = 0;

            GoodsPrice = Math.Round(GoldWeight * GoldPrice, 2, MidpointRounding.AwayFromZero);

            if (EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId || PriceMechanismId == EnumPriceMechanism.PriceMechanismTL || PriceMechanismId == EnumPriceMechanism.PriceMechanismIP || PriceMechanismId == EnumPriceMechanism.PriceMechanismYS || PriceMechanismId == EnumPriceMechanism.PriceMechanismLZ)
            {
                GoodsPrice = 0;
            }

            return GoodsPrice;
        }
        /// <summary>
        /// 获取价格字样
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetPriceMechanismMark(string PriceMechanismId)
        {
            // Returns 1 for ZHPriceMechanism, PriceMechanismJT, PriceMechanismUnit,
            // PriceMechanismTL, PriceMechanismJC, PriceMechanismIP, PriceMechanismYS and
            // PriceMechanismLZ, and 0 for any other id. Both detail builders then force 0 unless
            // the product's StockShowModel is "1".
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
            return 0;
        }
    }
}
