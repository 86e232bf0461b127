/*
 * Works out which activity coupons a shopping cart can use before settlement, and reshapes
 * gold-order lists for client display. PreSettlementDiscount matches each unexpired coupon config
 * against the cart's stock, product category and price-add id, then prices each coupon by its
 * discount type. It then picks a default selection, either the single largest coupon or the sum of
 * all stackable ones, and blocks mixed stacking when called for an order. GetResOrderList2 maps
 * each order and its entries, zeroing displayed gold weights according to the matched price-add
 * shop settings. It then passes each order's summed weight of one gold category to
 * GetOrderListCountdown.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using Learun.Util.Common;
using zbs_Client_References.ICyteVexOrderApiServiceReference;


namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 自定义数据转换 （同logic）
    /// </summary>
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// (预结算)优惠券算法
        /// </summary>
        /// <param name="resWinCartLists"></param>
        /// <param name="productStockLists"></param>
        /// <param name="productLists"></param>
        /// <param name="resActiveCouponConfigs"></param>
        /// <param name="resConsumerMain"></param>
        /// <returns></returns>
        public static ResOptionalCouponModel PreSettlementDiscount(List<ResWinCartList> resWinCartLists,
            List<ResProductStockList> productStockLists, List<ResProductList> productLists,
             List<ResActivityCouponConfigModel> resActiveCouponConfigs, ResConsumerMainModel resConsumerMain, List<ShopSearchSetting> shopSearchSetting = null, bool IsOrder = false, RequestHead<ClientEntity> Client = null)
        {
            // Percentage divisor for discount-type 3 coupons, so a config Amount of 5 means 5% of
            // the eligible total.
            int ratio = 100;//比值
            string CategoryId = "";
            string priceAddId = "";

            // Returned as-is, with zero defaults, when no coupon configs are passed in.
            ResOptionalCouponModel rtModel = new ResOptionalCouponModel() { IsCollect = 0, DefaultAmount = 0 };
            List<ProductDiscountModel> productDiscountList = new List<ProductDiscountModel>();
            List<CouponDiscountModel> couponDiscountList = new List<CouponDiscountModel>();

            // These config ids also build the query below that finds which configs this consumer
            // has already collected.
            List<string> priceAddIds = resActiveCouponConfigs.Select(t => t.CouponConfigId).ToList();
            if (!priceAddIds.IsNotEmptyList())
            {
                return rtModel;
            }
            //我领取的优惠券
            var myCollectCouponConfigIds = new StoreCouponBLL().GetList(new { CouponConfigId = string.Join(",", priceAddIds), ConsumerMainId = resConsumerMain?.ConsumerMainId }.ToJson()).Select(t => t.CouponConfigId).ToList();
            // Each config builds its own eligible total from the whole cart, so one cart item can
            // count toward several coupons.
            foreach (var item in resActiveCouponConfigs)
            {
                // Expired configs are skipped before any cart matching is done.
                if (item.ExpirationDate.ToDate() < DateTime.Now) { continue; }
                ResActivityCouponConfigModel configModel = new ResActivityCouponConfigModel();
                //抽出公共方法
                ConvertMethodV2.ResToCouponMainConfigModel(item, ref configModel, Client, true);
                List<string> PriceAddIdList = configModel.PriceAddIdList;//从后台获取到的券配置中的工价类型
                // Upper-cased so that the substring test below matches the upper-cased product
                // CategoryId whatever the stored case.
                string ProductCategoryIds = configModel.ProductCategoryIds.ToUpper();
                var discountAmount = 0m;
                foreach (var winCart in resWinCartLists)
                {
                    ProductDiscountModel st = new ProductDiscountModel();
                    //根据条码号查询商品库存信息
                    ResProductStockList productStock = productStockLists?.Find(t => t.Barcode == winCart.Barcode);
                    // A barcode with no stock row is reported as sold with error code 1 and adds
                    // nothing to any coupon total.
                    if (productStock == null)
                    {
                        Error error = new Error();
                        error.Code = 1;
                        error.Msg = $"此条码号【{winCart.Barcode}】商品已销售，请重新选择";
                        error.Barcode = winCart.Barcode;
                        error.CartId = winCart.CartId;
                        st.Error = error;
                        productDiscountList.Add(st);
                        continue;
                    }
                    // Also true when the cart item's Error is null, because a null Code does not
                    // equal 0. A cart error is copied into the product error with its code forced
                    // to 1.
                    if (winCart?.Error?.Code != 0)
                    {
                        Error error = new Error();
                        winCart?.Error.Mapper<Error, WinError>(ref error);
                        error.Code = 1;
                        st.Error = error;
                        productDiscountList.Add(st);
                        continue;
                    }
                    //根据商品id查询内贸分类商品
                    ResProductList resProduct = productLists.Where(t => t.ProductId == productStock.ProductId).FirstOrDefault();
                    // Cart items whose product is not in productLists are skipped silently, with
                    // no error entry.
                    if (resProduct.IsEmpty()) { continue; }
                    //根据商品的分类id与券使用范围对比
                    CategoryId = resProduct.CategoryId.ToUpper();
                    priceAddId = resProduct.PriceAddId?.ToLower();
                    // An item counts only when its category appears in the config's category
                    // string and its lower-cased price-add id is in the config's list. Its stock
                    // SellPrice is then added to this coupon's eligible total.
                    if (ProductCategoryIds.IsNotEmptyList() && ProductCategoryIds.Contains(CategoryId)
                        && !resProduct.PriceAddId.IsEmpty() && PriceAddIdList.IsNotEmptyList() && PriceAddIdList.Contains(priceAddId))
                    {
                        st.CartId = winCart.CartId;
                        st.ProductId = resProduct.ProductId;
                        discountAmount = discountAmount + productStock.SellPrice.ToDecimal();
                        productDiscountList.Add(st);
                    }
                }
                //对应产品种类都通过 和 价格大于0
                if (discountAmount.IsNotEmpty())
                {
                    // Built only when the eligible total passes the IsNotEmpty check on the
                    // decimal sum.
                    CouponDiscountModel discount = new CouponDiscountModel() { Stackable = configModel.Stackable, DiscountType = configModel.DiscountType.ToInt(), CouponId = configModel.CouponId, CouponConfigId = configModel.CouponConfigId, CouponNo = configModel.CouponNo, ActiveName = configModel.ActiveName, CouponName = configModel.CouponName, Description = configModel.Description, ExpirationDate = configModel.ExpirationDate };

                    // IsCollect is 0 for a coupon the consumer already holds and 1 for one still
                    // to be collected.
                    if (myCollectCouponConfigIds.Contains(configModel.CouponConfigId))//是我领取的优惠券
                    {
                        discount.IsCollect = 0;
                    }
                    else
                    {
                        discount.IsCollect = 1;
                    }
                    bool isremove = false;
                    // Only types 1 to 3 set isremove; a config of any other type never reaches
                    // couponDiscountList.
                    switch (configModel.DiscountType)
                    {
                        case 1:
                            // 固定金额 你付Y元，等于返Z元
                            discount.Amount = configModel.Amount;
                            isremove = true;
                            break;
                        // Example: eligible total 1500 with ConditionMinAmount 2000 gives no
                        // coupon, while a total of 2000 or more gives the full Amount.
                        case 2:
                            // 满减 判断优惠券最小使用金额
                            if (discountAmount >= configModel.ConditionMinAmount)
                            {
                                discount.Amount = configModel.Amount;
                                isremove = true;
                            }
                            break;
                        // Example: eligible 1000 + 500 = 1500 at Amount 5 gives 1500 * 5 / 100 =
                        // 75.
                        case 3:
                            // 折扣
                            if (configModel.Amount.IsNotEmpty())
                            {
                                discount.Amount = discountAmount * configModel.Amount / ratio;//计算优惠券折扣
                                isremove = true;
                            }
                            break;
                    }
                    // Coupons whose condition failed are dropped here rather than listed with a
                    // zero amount.
                    if (isremove)
                    {
                        couponDiscountList.Add(discount);
                    }

                }
            }
            //应对券总抵扣金额 和 不叠加中最高金额
            var coverDiscount = couponDiscountList.Where(t => t.Stackable == 1).Sum(t => t.Amount);
            // coverDiscount (previous line) is the sum of all stackable coupons; this counts the
            // non-stackable ones.
            var notCoverMaxListCount = couponDiscountList.Where(t => t.Stackable == 0).Count();
            List<CouponDiscountModel> defaultCouponDiscountList = new List<CouponDiscountModel>();
            // The maximum is taken over every coupon, stackable ones included.
            var maxAmount = couponDiscountList.Max(t => t.Amount);

            // For an actual order, a stackable total combined with any non-stackable coupon is
            // rejected, and so are two or more non-stackable coupons. The response then carries an
            // error and no coupon list.
            if (IsOrder)
            {//如果是下单预结算优惠券叠加问题
                if ((coverDiscount.IsNotEmpty() && notCoverMaxListCount.IsNotEmpty()) || notCoverMaxListCount > 1)
                {
                    rtModel.Error = new Error()
                    {
                        Code = 1,
                        Msg = $"订单优惠券不可叠加使用"
                    };
                    return rtModel;
                }
            }

            // Example: stackable 30 + 20 = 50 against a non-stackable 60 selects the 60 alone.
            // With a non-stackable 40, the max is 40, so the stackable 50 wins.
            if (maxAmount > coverDiscount)//如果不叠加优惠券的最大券的折扣金额大于叠加优惠券的融合折扣金额
            {
                rtModel.DefaultAmount = maxAmount;
                var IsDefaultCheck = true;
                foreach (var item in couponDiscountList)
                {
                    CouponDiscountModel Discount = new CouponDiscountModel();
                    item.Mapper(ref Discount);
                    // IsDefaultCheck ensures that only the first coupon equal to the maximum is
                    // checked when several share that amount.
                    if (Discount.Amount == maxAmount && IsDefaultCheck)//默认选中最大优惠券
                    {
                        Discount.IsCheck = 1;
                        IsDefaultCheck = false;
                    }
                    defaultCouponDiscountList.Add(Discount);
                }
                // Non-stackable coupons come first, largest amount first within each group.
                rtModel.CouponDiscountList = defaultCouponDiscountList.OrderBy(t => t.Stackable).ThenByDescending(t => t.Amount).ToList();
            }
            else//否则选中叠加优惠券
            {
                // All stackable coupons are checked together and their sum becomes the default
                // amount; non-stackable ones stay unchecked.
                rtModel.DefaultAmount = coverDiscount;
                foreach (var item in couponDiscountList)
                {
                    CouponDiscountModel Discount = new CouponDiscountModel();
                    item.Mapper(ref Discount);
                    if (Discount.Stackable == 1)//默认选中叠加的优惠券
                    {
                        Discount.IsCheck = 1;
                    }
                    defaultCouponDiscountList.Add(Discount);
                }
                // Stackable, pre-checked coupons are listed first.
                rtModel.CouponDiscountList = defaultCouponDiscountList.OrderByDescending(t => t.Stackable).ToList();
            }
            rtModel.ProductDiscountList = null;
            return rtModel;
        }


        /// <summary>
        /// 刚了一个封装方法用于2.0和2.5的 订单列表
        /// </summary>
        /// <param name="orderLists">用的黄金计划的订单</param>
        /// <param name="ClientAddPriceList">添加价格列表</param>
        /// <param name="clerkConsumerModels">临时售货单</param>
        /// <param name="Client">客户端来源</param>
        /// <param name="searchProducts">覆盖搜索默认数据</param>
        /// <param name="clientOrderTocs">覆盖掉免密属性，改成当时下单规则中属性</param>
        /// <returns></returns>
        public static List<ResPlusOrderList> GetResOrderList2(List<ResWinGetPlusOrderList> orderLists, List<ClientAddPriceModel> ClientAddPriceList, List<ResClerkConsumerModel> clerkConsumerModels = null, RequestHead<ClientEntity> Client = null, List<SearchProductMainModel> searchProducts = null, IEnumerable<ClientOrderTocEntity> clientOrderTocs = null)
        {
            // Worked out once from the client and used below to limit the 999.9-to-999 text change
            // to app source 2.
            var currAppId = StoreCommon.GetCurrAppId(Client);//当前应用来源
            List<ResPlusOrderList> List = new List<ResPlusOrderList>();
            ResPlusOrderList itme = new ResPlusOrderList();
            List<PlusOrderEntry> orderEntries = new List<PlusOrderEntry>();
            PlusOrderEntry plusOrderEntry = new PlusOrderEntry();
            // Fetched once for the whole list and passed to GetOrderListCountdown for every order.
            var WxPayMark = new ZJCommonInfo(Client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "WxPayMark" }, null).Data.ToBool();
            // Gathers one order's gold weight for products in category GoldTypeIdJT. It is reset
            // after each order so totals never carry over.
            var sumHappyGoldWeight = 0d;
            foreach (var item in orderLists)
            {
                // A new instance per order keeps each added order separate in the returned list.
                itme = new ResPlusOrderList();
                item.Mapper(ref itme);
                // The first clerk consumer record with the same OrderId is attached so the client
                // can show its express details.
                if (clerkConsumerModels.IsNotEmptyList())
                {
                    var clerkConsumerModel = clerkConsumerModels.Where(t => t.OrderId == item.OrderId).FirstOrDefault();
                    if (clerkConsumerModel.IsNotEmpty())
                    {
                        itme.ClerkConsumerModel = clerkConsumerModel;//有快递记录将快递记录放进去获取图片
                    }

                }
                // Where a matching ClientOrderToc record exists, its ExpressState replaces the
                // mapped value.
                if (clientOrderTocs.IsNotEmptyList())
                {
                    var tocOrder = clientOrderTocs.FirstOrDefault(t => t.OrderId == item.OrderId);
                    if (tocOrder.IsNotEmpty())
                    {
                        itme.ExpressState = tocOrder.ExpressState.ToInt();
                    }
                }
                orderEntries = new List<PlusOrderEntry>();
                // Order-level marker that, together with the search product's own flag, turns on
                // the 999.9-to-999 text change for every entry.
                bool IsFour9ToThree9Mark = item.GoldTag?.Contains("[Four9ToThree9Mark]") == true;
                foreach (var entity in item.OrderEntry)
                {
                    //新的处理：每一个处理效果都独立处理，最终再叠加
                    {
                        string comparePriceAddId = "";
                        // Investment entries look up their price-add id by category item; other
                        // entries look it up by gold type.
                        if (entity.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)//限定为投资
                        {
                            comparePriceAddId = GetClientAddPriceId(entity?.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                        }
                        else
                        {
                            comparePriceAddId = GetClientAddPriceId(entity?.PriceMechanismId, entity?.GoldTypeId, "");
                        }

                        // The matching ClientAddPriceModel's shop setting decides below whether
                        // the displayed weight is shown as zero.
                        var ShopSearchSetting = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId)?.ShopSearchSetting;
                        // Read before any zeroing, so the category total below uses the real order
                        // weight.
                        double GoldWeight = entity.GoldWeight.ToDouble();//订单克重
                        // For per-gram or per-type pricing, the weight is shown as 0 only when
                        // GoldWeightShopMark is 0.
                        if (ShopSearchSetting?.AddPriceCategory == 1 || ShopSearchSetting?.AddPriceCategory == 2)//单种单克：按单克计算、单种：按总克计算
                        {
                            if (ShopSearchSetting?.GoldWeightShopMark == 0)
                            {
                                entity.GoldWeight = "0"; //总克重:0克
                            }
                        }
                        else if (ShopSearchSetting?.AddPriceCategory == 3)//一口价
                        {
                            // Fixed-price example with GroupGoldWeight 10: an 8 g entry shows 0. A
                            // 12 g entry shows 0 only when GoldWeightShopMark is 0 and keeps 12
                            // when the mark is 1.
                            if ((GoldWeight <= ShopSearchSetting?.GroupGoldWeight) || (GoldWeight > ShopSearchSetting?.GroupGoldWeight && ShopSearchSetting?.GoldWeightShopMark == 0))//不可转化为现金(组内订单投资克重降为0.000)||可转化为现金(组内订单投资克重降为0.000)
                            {
                                entity.GoldWeight = "0"; //总克重:0克
                            }
                        }
                        // Mapped after the weight change, so the returned entry carries the zeroed
                        // weight when one applied.
                        entity.Mapper(ref plusOrderEntry);

                        //做过小程序app的搜索展示，自己主动搜索展示优先级高

                        if (searchProducts.IsNotEmptyList())
                        {
                            var sp = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);

                            if (sp != null)
                            {
                                // The change needs a client, app source 2, the order marker and
                                // the product's Four9ToThree9Mark of 1. It rewrites the tags,
                                // title and parameters text.
                                if (Client.IsNotEmpty() && currAppId == 2)
                                {
                                    if (IsFour9ToThree9Mark)
                                    {
                                        if (sp.Four9ToThree9Mark == 1)
                                        {
                                            plusOrderEntry.Tags = sp.TagsStr?.Replace("999.9,", "999,").GetTagNames();
                                            plusOrderEntry.Title = plusOrderEntry.Title.Replace("足金999.9", "足金999");
                                            plusOrderEntry.Parameters = plusOrderEntry.Parameters.Replace("足金999.9", "足金999");
                                        }
                                    }
                                }
                                // Weight counts toward the total only for entries that have a
                                // matching search product.
                                if (sp.CategoryId == EnumCategoryId.GoldTypeIdJT)
                                {
                                    sumHappyGoldWeight += GoldWeight;
                                }
                            }
                        }

                        // Defaults to an empty list so the client never receives null tags.
                        if (plusOrderEntry.Tags == null) { plusOrderEntry.Tags = new List<NormalTag>(); }
                        #region 给个特殊标记，让客户端区分是灵活买、一口价、普通金，常规标记在Tags里面
                        plusOrderEntry.SpecialMark = ConvertMethod.GetSpecialMark(entity.PriceMechanismId, null);

                        #endregion
                    }
                    orderEntries.Add(plusOrderEntry);
                    // A new instance after each add keeps the entries from all referencing the
                    // same object.
                    plusOrderEntry = new PlusOrderEntry();
                }
                itme.OrderEntry = orderEntries;
                // The order's summed category weight and the shared WxPayMark are passed in after
                // all its entries are mapped.
                GetOrderListCountdown(itme, sumHappyGoldWeight, new SearchExpendModel() { WxPayMark = WxPayMark });
                sumHappyGoldWeight = 0d;
                List.Add(itme);
            }
            return List;
        }
    }
}
