/*
 * Works out, before checkout, which activity coupons apply to a cart and what deduction to offer
 * by default. Each unexpired coupon config is converted, and the sell prices of cart barcodes
 * whose product category and price tier match it are summed. A deduction is then computed by
 * discount type. The result either picks the single largest coupon or combines every stackable
 * one, whichever is larger. Each coupon is also flagged by whether the consumer already holds it.
 * With IsOrder set, combinations that mix stackable and non-stackable coupons, or that hold
 * several non-stackable ones, are rejected.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 门店对象类型处理方法2（V2）
    /// </summary>
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// 预结算获取优惠券
        /// </summary>
        /// <param name="resWinCartLists"></param>
        /// <param name="productStockLists"></param>
        /// <param name="productLists"></param>
        /// <param name="resActiveCouponConfigs"></param>
        /// <param name="resConsumerMain"></param>
        /// <param name="shopSearchSetting"></param>
        /// <returns></returns>
        public static ResOptionalCouponModel PreSettlementDiscount(List<ResWinCartList> resWinCartLists,
            List<ResProductStockList> productStockLists,
            List<ResProductList> productLists,
            List<ResActivityCouponConfigModel> resActiveCouponConfigs,
            ResConsumerMainModel resConsumerMain,
            List<ShopSearchSetting> shopSearchSetting=null,  bool IsOrder = false, RequestHead<ClientEntity> Client = null)
        {
            // Divisor for discount type 3, which treats the coupon Amount as a percentage of the
            // matched total.
            int centImbound = 100;
            string  categoryId ="";
            //处理返回信息
            ResOptionalCouponModel resOptionalCoupon = new ResOptionalCouponModel() { IsCollect = 0, DefaultAmount = 0 };
            // 优惠商品列表
            List<ProductDiscountModel> p = new List<ProductDiscountModel>();
            // 优惠券列表
            List<CouponDiscountModel> c = new List<CouponDiscountModel>();
            //已经收集过优惠券列表
            List<string> ids = resActiveCouponConfigs.Select(t => t.CouponConfigId).ToList();
            // With no coupon configs, the default model is returned: IsCollect 0, DefaultAmount 0
            // and no coupon list.
            if (!ids.IsNotEmptyList()) return resOptionalCoupon;
            // Finds which of these configs the consumer already has store coupon records for. The
            // ids are comma-joined into the JSON query, and a null consumer sends a null consumer
            // id.
            List<string> collect = new StoreCouponBLL().GetList(new { couponConfigId = string.Join(",", ids), consumerMainId = resConsumerMain?.ConsumerMainId }.ToJson()).Select(t => t.CouponConfigId).ToList();


            //有效优惠券优惠对象
            foreach (var r in resActiveCouponConfigs)
            {   
                // Expiry is checked on the incoming config before conversion, so expired coupons
                // produce no entry at all.
                if (r.ExpirationDate.ToDate()<System.DateTime.Now)
                {
                    continue;
                }
                ResActivityCouponConfigModel resActive = new ResActivityCouponConfigModel();
                // The per-coupon values used below (price tiers, categories, discount type,
                // amount) are read from this converted copy, not from r.
                ConvertMethodV2.ResToCouponMainConfigModel(r, ref resActive, Client, true);
                //价位
                List<string> PriceAddIdLists = resActive.PriceAddIdList;
                // 分类Ids
                string categoryIds = resActive.ProductCategoryIds.ToUpper();
                //总金额
                decimal totalAmount = 0;
                //计算商品价格
                foreach (var item in resWinCartLists)
                {
                    //优惠券活动优化项目商品对象
                    ProductDiscountModel productDiscountModel = new ProductDiscountModel();
                    //账扣的条码商品
                    var productStock = productStockLists?.Find(t => t.Barcode == item.Barcode);
                    // A cart barcode with no stock row gets an error entry with code 1 and adds
                    // nothing to the total.
                    if (productStock == null)
                    {
                        productDiscountModel.Error = new Error { Code = 1, Msg = $"此条码号【{item.Barcode}】商品已销售，请重新选择", Barcode = item.Barcode, CartId = item.CartId };
                        p.Add(productDiscountModel);
                        continue;
                    }
                    // Null-conditional access makes a missing Error compare as non-zero, so only
                    // items whose Error.Code is exactly 0 go on to price matching.
                    if (item?.Error?.Code != 0)
                    {
                        Error error = new Error();
                        Learun.Util.Common.CommonMethod.Mapper(item?.Error, ref error);
                        error.Code = 1;
                        productDiscountModel.Error = error;
                        p.Add(productDiscountModel);
                        continue;
                    }
                    var product = productLists.Where(t => t.ProductId == productStock.ProductId).FirstOrDefault();
                    // categoryId is overwritten for every cart item; only the current item's value
                    // matters.
                    categoryId = product.CategoryId.ToUpper();
                    // categoryIds is one upper-cased string, so the category test is a substring
                    // match on it. Items also need a non-empty price tier list before the tier
                    // check runs.
                    if (categoryIds.IsNotEmptyList() && categoryIds.Contains(categoryId) && PriceAddIdLists.IsNotEmptyList())
                    {
                        // The product's PriceAddId is lower-cased before lookup, so the tier ids
                        // in the list must be lower case to match.
                        if (PriceAddIdLists.Contains(product?.PriceAddId?.ToLower()))
                        {
                            //匹配上的促销商品
                            productDiscountModel.CartId = item.CartId;
                            productDiscountModel.ProductId = product.ProductId;
                            //加入总价
                            totalAmount += productStock.SellPrice.ToDecimal();

                            // Matching items accumulate in p across all coupon iterations, so one
                            // cart item can be added once per coupon it matches.
                            p.Add(productDiscountModel);
                        }
                    }
                }

                //计算优惠券抵扣金额
                if (totalAmount.IsNotEmpty())
                {
                    //优惠券对象
                    CouponDiscountModel couponDiscountModel = new CouponDiscountModel
                    {
                        Stackable = resActive.Stackable,
                        DiscountType = resActive.DiscountType.ToInt(),
                        CouponId = resActive.CouponId,
                        CouponConfigId = resActive.CouponConfigId,
                        CouponNo = resActive.CouponNo,
                        ActiveName=resActive.ActiveName,
                        CouponName = resActive.CouponName,
                        Description = resActive.Description,
                        ExpirationDate = resActive.ExpirationDate,
                    };
                    // IsCollect is 0 when the consumer already has this coupon config and 1 when
                    // it is still to be collected.
                    if (collect.Contains(resActive.CouponConfigId))
                    {
                        couponDiscountModel.IsCollect = 0;
                    }
                    else
                    {
                        couponDiscountModel.IsCollect = 1;
                    }
                    bool isR = false;
                    switch (resActive.DiscountType)
                    {
                        // Type 1 grants the fixed Amount whatever the matched total is.
                        case 1:
                            //减免现金
                            couponDiscountModel.Amount = resActive.Amount;

                            isR = true;
                            break;
                        // Type 2 applies only at or above the threshold. For example, a total of
                        // 150 against a minimum of 100 grants Amount, while a total of 80 drops
                        // the coupon.
                        case 2:
                            //消费满金额 
                            if (totalAmount >= resActive.ConditionMinAmount)
                            {
                                couponDiscountModel.Amount = resActive.Amount;
                                isR = true;
                            }
                            break;
                        case 3:
                            //获得折扣
                            if (resActive.Amount.IsNotEmpty())
                            {
                                // For example, a matched total of 200 and Amount 80 give 200 × 80
                                // / 100 = 160.
                                couponDiscountModel.Amount = (totalAmount * resActive.Amount)/centImbound;
                                isR = true;
                            }
                            break;
                    }
                    // Only coupons that produced an amount are kept, so other discount types, or a
                    // failed threshold, leave no entry.
                    if (isR)
                    {
                        c.Add(couponDiscountModel);
                    }
                }
            }


            

            {
                // c1 is the combined value of all stackable coupons. c0Count counts the
                // non-stackable ones, which cannot be combined.
                var c1 = c.Where(t => t.Stackable == 1)?.Sum(t => t.Amount);
                var c0Count = c.Where(t => t.Stackable == 0).Count();

                //默认优惠
                List<CouponDiscountModel> newCoupon = new List<CouponDiscountModel>();
                {
                    var max = c.Max(t => t.Amount);

                    if (IsOrder)
                    {
                        //优惠券不可叠加优化
                        if (c1.IsNotEmpty() && c0Count.IsNotEmpty() || c0Count > 1)
                        {
                            // For orders, since && binds tighter than ||, this rejects a stackable
                            // total alongside any non-stackable coupon, or more than one
                            // non-stackable coupon.
                            resOptionalCoupon.Error=new Error { Code = 1,Msg="订单优惠券不可叠加使用" };
                            return resOptionalCoupon;
                        }
                    }
                    // Compares the best single coupon with the stackable sum. For example,
                    // stackable 10 and 15 give c1 = 25, so a non-stackable 30 wins while a
                    // non-stackable 20 does not.
                    if (max > c1)
                    {

                        //叠加暴涨过
                        resOptionalCoupon.DefaultAmount = max;

                        // isB ensures that only the first coupon equal to the maximum is
                        // pre-checked when several share that amount.
                        bool isB = true;
                        foreach (var item in c)
                        {
                            var on = new CouponDiscountModel();
                            // Each coupon is copied into a new model, so setting IsCheck does not
                            // alter the entries in c.
                            Learun.Util.Common.CommonMethod.Mapper(item, ref on);
                            if (on.Amount == max && isB)
                            {
                                on.IsCheck = 1;
                                isB = false;
                            }
                            newCoupon.Add(on);
                        }
                        // Non-stackable coupons (Stackable 0) are listed first, each group with
                        // the largest amounts first.
                        resOptionalCoupon.CouponDiscountList = newCoupon.OrderBy(t => t.Stackable).ThenByDescending(t => t.Amount).ToList();
                    }
                    else
                    {
                        // Here the default deduction is the stackable total, and every stackable
                        // coupon is pre-checked.
                        resOptionalCoupon.DefaultAmount = c1;
                        foreach (var item in c)
                        {
                            var on = new CouponDiscountModel();
                            Learun.Util.Common.CommonMethod.Mapper(item, ref on);
                            if (on.Stackable == 1)
                            {
                                on.IsCheck = 1;
                            }
                            newCoupon.Add(on);
                        }
                        // Stackable coupons are listed first, matching the pre-checked set.
                        resOptionalCoupon.CouponDiscountList = newCoupon.OrderByDescending(t => t.Stackable).ToList();
                    }
                    // The response carries only coupon data; the product discount list is cleared
                    // before returning.
                    resOptionalCoupon.ProductDiscountList = null;
                    return resOptionalCoupon;
                }
            }
        }
    }
}
