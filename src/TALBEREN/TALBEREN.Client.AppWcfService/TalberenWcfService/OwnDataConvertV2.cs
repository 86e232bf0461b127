/*
 * Turns raw product rows into priced list entries for one customer and device, and drops any row
 * that cannot be priced or sold at a profit. The customer's price-mechanism configs are loaded
 * once and checked before the loop, and an empty result ends the call at once. Each product is
 * matched to a config, gets a gold base price, and has its cost and sell prices worked out at both
 * its minimum and maximum gold weight. Only rows with a non-zero sell price above cost get fee
 * text, tags and a cover URL and are returned. The input items are modified in place.
 */
using TALBEREN.Application.ToolEntity.AliOss;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService;
using System.Data;
using Learun.DataBase.Repository;
using Learun.Cache.Base;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using OssImage = TALBEREN.Application.ToolEntity.AliOss.OssImage;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvertV2
    {
        #region 准备好产品的基础数据

        /// <summary>
        /// 准备好产品的基础数据
        /// </summary>
        /// <param name="Products"></param>
        /// <param name="Device"></param>
        /// <param name="winGoldPriceList"></param>
        /// <param name="ClientAddPriceList"></param>
        /// <param name="customer"></param>
        /// <param name="expendModel"></param>
        /// <returns></returns>
        public static List<ResProductList> ResProductList(List<ResProductList> Products, int Device, List<ResGetGoldPrice> winGoldPriceList,
    List<ClientAddPriceModel> ClientAddPriceList, Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientCustomerMainEntity customer, TALBEREN.Application.ToolEntity.WisdomStoreWcfService.SearchExpendModel expendModel = null)
        {
            PriceMechanismUtil psrv = new PriceMechanismUtil();
            DataCenterV2 DataCenterServiceV2 = new DataCenterV2();
            List<ResProductList> products = new List<ResProductList>();
            int plusMark = customer?.PlusMark ?? 0;
            string oosImg = OssImage.GetOssImageByDevice(Device);//默认缩略图
            List<AllPriceMechanismModel> listAllConfig = DataCenterServiceV2.GetAllPriceMechanismDetails(customer?.CustomerId);
            // If the customer has no price-mechanism config, no product can be priced, so the list
            // comes back empty.
            if (!listAllConfig.IsNotEmptyList())
            {
                return products;
            }
            var listCommonGoldTypeAdd = DataCenterServiceV2.GetCommonV2GoldTypePriceAdd();

            foreach (var item in Products)
            {
                //999.9=>999
                if (expendModel?.Four9ToThree9Mark == true && item.Four9ToThree9Mark == 1)
                {
                    // The purity text is rewritten only when both the request flag and the
                    // product's own mark are set.
                    item.Title = item.Title.Replace("足金999.9", "足金999");
                    item.TagsStr = item.TagsStr?.Replace("999.9", "999");
                }

                var goodsNo = item.GoodsNo;
                string productNo = "";
                if (plusMark == 2)
                {
                    productNo = Str.GetProductCode(customer.CustomerIntId ?? 0, item.ProductIntId);
                }
                // Base64 output can contain '/' and '+'. They are swapped for '_' and '-' so the
                // text stays usable as one segment of a path-style parameter.
                var goodsNoBase64 = Str.Base64Encode(Encoding.UTF8, "NO：" + goodsNo).Replace('/', '_').Replace('+', '-');
                // 对Base64强制替换[/]、[+]
                string watermarkImg = "/watermark,type_d3F5LXplbmhlaQ,size_26,text_" + goodsNoBase64 + ",y_20,x_20";
                AllPriceMechanismModel config = new AllPriceMechanismModel();
                // The 999.9-to-999 flag is passed along so the config lookup can take that mode
                // into account.
                var configforid = psrv.GetPriceMechanismDetails(listAllConfig, item.PriceAddId, item.GoldTypeId, expendModel?.Four9ToThree9Mark == true);
                // A product with no matching config is skipped and never appears in the result.
                if (configforid.IsEmpty())
                {
                    continue;
                }
                CopyProperties(configforid, config);
                if (config.IsEmpty())
                {
                    continue;
                }
                // A product-specific base takes priority. Without one, the common entry for the
                // product's gold type is used, and if neither exists the base stays null.
                config.GoldTypePriceBase = config.GoldTypePriceBase ?? listCommonGoldTypeAdd.Where(n => n.GoldTypeId == item.GoldTypeId).FirstOrDefault()?.GoldTypePriceBase;
                double basePrice = OwnDataConvert.GetBasePrice(winGoldPriceList, config.GoldTypePriceBase);

                ResProductList resmodel = new ResProductList();
                resmodel = item;
                resmodel.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(resmodel.PriceMechanismId);
                resmodel.PriceMechanismType = ConvertMethod.GetPriceMechanismType(resmodel.PriceMechanismId);
                #region 进行成本价计算
                // Cost is computed twice, once at minimum and once at maximum gold weight, giving
                // a price range.
                resmodel.CostPrice = psrv.PlatformPriceAdd(basePrice, resmodel, resmodel.SellPrice.ToString(), resmodel.MinGoldWeight, resmodel.SaleOtherFeePrice);
                resmodel.MaxCostPrice = psrv.PlatformPriceAdd(basePrice, resmodel, resmodel.SellPrice.ToString(), resmodel.MaxGoldWeight, resmodel.SaleOtherFeePrice);
                // The upper cost is clamped so it never falls below the lower one. For example,
                // min 500 and max 480 gives a MaxCostPrice of 500.
                resmodel.MaxCostPrice = resmodel.MaxCostPrice < resmodel.CostPrice ? resmodel.CostPrice : resmodel.MaxCostPrice;
                var sellingPriceModel = psrv.GetSellingPrice(basePrice, resmodel.CostPrice.ToString(), resmodel, resmodel.MinGoldWeight, resmodel.SaleOtherFeePrice, config);
                var goldPrice = sellingPriceModel.goldPrice;
                var sellPriceStr = sellingPriceModel.sellPrice;
                var saleOtherFeePrice = sellingPriceModel.saleOtherFeePrice;
                var accessoryFeePrice = sellingPriceModel.accessoryFeePrice;

                var sellingPriceModel2 = psrv.GetSellingPrice(basePrice, resmodel.SellPrice.ToString(), resmodel, resmodel.MaxGoldWeight, resmodel.SaleOtherFeePrice, config);
                var maxSellPriceStr = sellingPriceModel2.sellPrice;

                resmodel.GoldPrice = Math.Round(goldPrice, 2, MidpointRounding.AwayFromZero);
                // Sell prices are rounded to whole units, with halves rounded away from zero, so
                // 1234.5 becomes 1235. Gold price and sale fee keep two decimals.
                resmodel.SellPrice = Math.Round(sellPriceStr.ToDouble(), 0, MidpointRounding.AwayFromZero);
                resmodel.MaxSellPeice = Math.Round(maxSellPriceStr.ToDouble(), 0, MidpointRounding.AwayFromZero);
                resmodel.SaleOtherFeePrice = Math.Round(saleOtherFeePrice, 2, MidpointRounding.AwayFromZero);
                resmodel.AccessoryFeePrice = Math.Round(accessoryFeePrice, 0, MidpointRounding.AwayFromZero);

                if (resmodel.CostPrice <= 0)
                {
                    //成本价为0，售价置为0
                    resmodel.SellPrice = 0;
                }
                #endregion

                #region 获取对应的配置信息   根据设置的规则进行加点计算

                //计算性价比计算方式：除属于标准克重类别商品外，在产品克重在设置的加点方式有效克重上限之内的产品显示配件费为0

                if (!config.IsEmpty())
                {
                    // In stock-display mode the accessory fee is hidden.
                    if (item.StockShowModel == 1) //显示库存模式
                    {
                        resmodel.AccessoryFeePrice = 0;
                    }
                    if (resmodel.SellPrice != 0)
                    {
                        // Only products whose sell price exceeds cost reach the output list.
                        if (resmodel.CostPrice < resmodel.SellPrice) //满足条件，进行阶梯加钱计算
                        {
                            if (config != null && config.GoldWeightShopMark == 0) //若工费绝对价指定时：即当闸值的形式为克重时，在关联商品判断闸值，在列表搜索商品时判断工费
                            {
                                // When GoldWeightShopMark is 0, the weight range is cleared. This
                                // also makes the mode-3 comparison on the next condition run
                                // against a MinGoldWeight of 0.
                                resmodel.MinGoldWeight = 0;
                                resmodel.MaxGoldWeight = 0;
                            }

                            // Fees are hidden in three cases: fees are switched off, the add mode
                            // is 2, or the mode is 3 and the group weight covers the product's
                            // minimum weight. For example, a group weight of 5 against a minimum
                            // of 3.2 zeroes both fees.
                            if (config.FeeOpenMark == 0 || ((config.PriceAddMode == 2 || (config.PriceAddMode == 3 && config.GroupGoldWeight.Value.ToDouble() >= resmodel.MinGoldWeight))))
                            {
                                resmodel.SaleOtherFeePrice = 0;
                                resmodel.AccessoryFeePrice = 0;//附加费直接置为0，以计算出SaleOtherFeePrice
                            }
                            // This runs whether the fee was zeroed above or was already 0 after
                            // rounding. In either case, fee description strings are built in its
                            // place.
                            if (resmodel.SaleOtherFeePrice == 0) //售价设置为0时，要展示对应的配置信息
                            {
                                resmodel.FeeStr = ConvertMethod.GetFeeStr(item.PriceMechanismId, item.SaleFeePrice.ToDouble(), plusMark.ToInt(), 0, item.SaleFeePriceUnit);
                                resmodel.AddFeeStr = ConvertMethod.GetAddFeeStr(item.PriceMechanismId, item.SaleOtherFeePrice.ToDouble(), plusMark.ToInt(), 0, item.SaleOtherFeePriceUnit);
                            }

                            #region 标签

                            // A null tag string becomes empty and trailing commas are removed
                            // before parsing, so "a,b," is read as "a,b".
                            resmodel.TagsStr = (resmodel.TagsStr == null ? "" : resmodel.TagsStr).TrimEnd(',');
                            List<string> tags = new List<string>();
                            ConvertMethod.ConvTagStrList(ref tags, item.PriceMechanismId, item.CategoryItemId, resmodel.TagsStr);
                            List<NormalTag> resTags = new List<NormalTag>();
                            if (tags.IsNotEmptyList())
                            {
                                TjCommon.GetTagNames(tags.ToList(), resTags);
                                resmodel.Tags = resTags;
                            }

                            #endregion

                            // Any query string is cut from the stored picture path before the OSS
                            // base URL and the device thumbnail suffix are added. For example,
                            // "p/x.jpg?v=1" becomes base + "p/x.jpg" + suffix.
                            resmodel.CoverPicture = Config.GetValue("aliossUrl") + item.CoverPicture.Substring(0, item.CoverPicture.IndexOf('?') > -1 ? item.CoverPicture.IndexOf('?') : item.CoverPicture.Length) + oosImg;
                            resmodel.NoStockMark = ConvertMethod.GetNoStockMark(resmodel.PriceMechanismId);
                            resmodel.CssStyle = ConvertMethod.GetStyleMark(resmodel.PriceMechanismId);
                            if (resmodel.OrderCount == 0)
                            {
                                resmodel.OrderCount = Str.GetNumOne(1).ToInt();
                            }
                            resmodel.OrderCount = item.OrderCount;
                            // The item is added only after all the pricing and filtering checks
                            // above have passed.
                            products.Add(resmodel);
                        }
                    }
                }
                #endregion
            }

            return products;
        }
        #endregion

    }
}
