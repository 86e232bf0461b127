/*
 * Builds the priced stock entries shown to a store customer by combining stock rows, product data,
 * gold prices and the customer's price mechanisms. The one method makes two passes. The first
 * walks stock rows: it matches each row to its product, sets cost and label prices through
 * PriceMechanismUtil, and builds a parameter text. The second prices cart items in stock-browse
 * mode from the product's minimum gold weight. Both passes share the mechanism details and
 * gold-type base prices fetched once at the start, and both keep only entries whose non-zero sell
 * price exceeds cost.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System.Collections.Generic;
using System.Linq;
using evrador_Client_References;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Learun.Util.Operat;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Cache.Factory;
using TALBEREN.Application.ToolEntity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Senparc.Weixin.Entities;
using System.ServiceModel;
using System.ServiceModel.Web;
using Learun.Util.Operat.Select.Model;
using Learun.Application.Base;
using Learun.Application.Base.SystemModule;
using TALBEREN.Application.ToolWcfService;
using System.ServiceModel.Configuration;
using System.Data;
using System;
using Learun.DataBase.Repository;
using ResWinCartList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList;
using ResWinProductStockList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductStockList;
namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧门店服务-库存商品列表--集成--methods
    /// </summary>
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// 库存操作
        /// </summary>
        /// <param name="stockEntityList">归集库存</param>
        /// <param name="productLists">聚石塔商品数据</param>
        /// <param name="winGoldPriceList">归集金价信息表</param>
        /// <param name="customer">门店客户</param>
        /// <returns>集成库存</returns>
        public static List<ResProductStockList> ResProductStockList(List<ResWinProductStockList> stockEntityList, List<ResProductList> productLists, List<ResGetGoldPrice> winGoldPriceList = null, List<ClientAddPriceModel> ClientAddPriceList = null, ClientCustomerMainEntity customer = null, List<ResWinCartList> resWinCarts = null, SearchExpendModel expendModel = null, List<LimitProductsEntity> limitProducts = null)
        {
            //实例化--价格机制处理工具类
            PriceMechanismUtil priceCommon = new PriceMechanismUtil(null);
            // Both passes append to this list, and the second pass does not check whether a
            // product already came in through a stock row.
            List<ResProductStockList> resProducts = new List<ResProductStockList>();
            // Mechanism details and gold-type base prices are loaded once and reused for every
            // product in both loops; customer must be non-null because CustomerId is read
            // directly.
            var dataV2 = new DataCenterV2();
            //所有价格机制
            var pMechanismEntity = dataV2.GetAllPriceMechanismDetails(customer.CustomerId);
            //所有l类型基础克价
            var allGoldTypePriceList = dataV2.GetCommonV2GoldTypePriceAdd();
            // Each stock row is first mapped onto a new result entry, so GoodsParameters and other
            // shared fields start from the row's values.
            foreach (var item in stockEntityList)
            {
                //实例化集成库存
                ResProductStockList resProduct = new ResProductStockList();
                //映射
                CommonMethod.Mapper(item, ref resProduct);

                //商品查询
                ResProductList product = productLists.Where(t => t.ProductId == item.ProductId).FirstOrDefault();
                // Rows with no product of the same ProductId in productLists yield no entry.
                if (product.IsEmpty()) { continue; }
                //足金九九九九显示为足金
                if (expendModel.Four9ToThree9Mark && product.Four9ToThree9Mark == 1)
                {
                    // The 999.9-to-999 rename happens only when both the request flag and the
                    // product flag are set; the null-conditional keeps a missing GoodsParameters
                    // null instead of throwing.
                    product.Title = product.Title.Replace("足金999.9", "足金999");
                    resProduct.GoodsParameters = resProduct?.GoodsParameters?.Replace("足金999.9", "足金999");
                }
                resProduct.Four9ToThree9Mark = product.Four9ToThree9Mark;

                // The trailing space keeps the title apart from a style name that may be appended
                // to it.
                resProduct.Title = product.Title + " ";//加个空格区分标题和款名方便修改标题
                //总工费 = 附加工费 + 其他工费
                resProduct.AccessoryFeePrice = product.AccessoryFeePrice.ToDouble() + product.OtherFeePrice.ToDouble();
                //获取价格机制相关参数信息 产品&加价明细id
                PriceMechanismOauthInput priceMeOauthModel = priceCommon.GetPriceMechanismDetails(pMechanismEntity, product.PriceAddId, product.GoldTypeId, expendModel.Four9ToThree9Mark);
                // The lookup result is copied into a fresh model, so a missing GoldTypePriceBase
                // can be filled below without changing the lookup result.
                AllPriceMechanismModel priceMechanismModel = new AllPriceMechanismModel();
                //映射基础克价字段
                CopyProperties(priceMeOauthModel, priceMechanismModel);
                //产品加价
                if (priceMechanismModel.IsNotEmpty())
                {
                    // If the mechanism gives no base, the first gold-type entry with the product's
                    // GoldTypeId is used; with no such entry the base stays null when passed to
                    // GetBasePrice.
                    priceMechanismModel.GoldTypePriceBase = priceMechanismModel.GoldTypePriceBase ?? allGoldTypePriceList.Where(n => n.GoldTypeId == product.GoldTypeId).FirstOrDefault()?.GoldTypePriceBase;

                    // The gold price used for all later calculations is chosen from
                    // winGoldPriceList by that base.
                    double selectGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, priceMechanismModel.GoldTypePriceBase);
                    // Fixed-price products keep the stock row's cost; other products have cost
                    // recomputed from the gold price, the product's sell price, this row's gold
                    // weight and the product's sale fee.
                    if (product.ProductFixedPriceMark == (int)sysConst.yesNoMark.Yes)
                    {
                        resProduct.CostPrice = item.CostPrice;
                    }
                    else
                    {
                        //库存浏览 -商品重新定价成本价--核价计算
                        resProduct.CostPrice = priceCommon.PlatformPriceAdd(selectGoldPrice, product, product.SellPrice.ToString(), item.GoldWeight, product.SaleOtherFeePrice);
                    }

                    StockExpandModel stockExpand = default;
                    resProduct.ProductId = product.ProductId;
                    // For main-stone products that carry an expand model, its SalePrice replaces
                    // the cost. A non-empty stockExpand later selects the detailed parameter
                    // layout.
                    if (product.MainStoneMark == (int)sysConst.yesNoMark.Yes && item.ExpandModel.IsNotEmpty())
                    {
                        stockExpand = item.ExpandModel;
                        resProduct.CostPrice = stockExpand.SalePrice.ToDouble();
                    }

                    //计算获得标签价价格
                    (double orderInput1, string priceS, double orderInput2, double orderInput3) temp = priceCommon.GetStockSellingPrice(selectGoldPrice, resProduct.CostPrice.ToString(), resProduct, item.GoldWeight, item.SaleOtherFeePrice, priceMechanismModel, product.MinGoldWeight);
                    // The tuple holds the gold price, the sell price as a string, the per-gram
                    // sale fee and the per-piece fee, all derived from the cost set above.
                    var goldPrice = temp.orderInput1;
                    var sellPrice = temp.priceS;
                    var saleOtherFeePrice = temp.orderInput2;
                    var accessoryFeePrice = temp.orderInput3;

                    // Gold price and per-gram fee round to two decimals, while sell price and
                    // piece fee round to whole units, midpoints away from zero; a sell price of
                    // 1234.5 becomes 1235.
                    resProduct.GoldPrice = (Math.Round(goldPrice, 2, MidpointRounding.AwayFromZero));
                    resProduct.SellPrice = (Math.Round((sellPrice).ToDouble(), 0, MidpointRounding.AwayFromZero));
                    resProduct.SaleOtherFeePrice = (Math.Round((saleOtherFeePrice), 2, MidpointRounding.AwayFromZero));
                    resProduct.AccessoryFeePrice = (Math.Round((accessoryFeePrice), 0, MidpointRounding.AwayFromZero));

                    resProduct.MainStoneMark = product.MainStoneMark.ToInt();

                    // True when the mechanism's group gold weight is at least the product's
                    // minimum, e.g. 10 against 8. In the no-fee art-pool mode this decides between
                    // showing fees and tagging the item as fixed price.
                    bool reachGroupGoldWeight = priceMechanismModel.GroupGoldWeight.Value.ToDouble() >= product.MinGoldWeight;
                    //价格机制--多判断
                    String SaleOtherFeePrice = "精品工费";
                    // Fees are zeroed and the fee label cleared when fees are switched off, in
                    // art-pool mode, or in no-fee art-pool mode once the group weight is reached.
                    if (priceMechanismModel.FeeOpenMark == (int)yesNoMark.No || priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池 || (priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池不显示工费 && reachGroupGoldWeight))
                    {
                        resProduct.SaleOtherFeePrice = 0;
                        resProduct.AccessoryFeePrice = 0;
                        SaleOtherFeePrice = "";
                    }

                    // Entries are kept only with a non-zero sell price above cost: cost 900 and
                    // sell 1000 is kept, while cost 1000 and sell 900 is dropped.
                    if (resProduct.SellPrice != 0 && resProduct.CostPrice < resProduct.SellPrice)
                    {
                        // Rows without an expand model get a suffix appended to their mapped
                        // parameters; rows with one get the parameters rebuilt from scratch.
                        if (stockExpand.IsEmpty())
                        {
                            // limitProducts must be non-null here. A listed product counts as
                            // limited-time, which suppresses the fee text and adds the fixed-price
                            // tag.
                            bool limitedTime = limitProducts.Any(n => n.DataId == product.ProductId);
                            var goodsPar = "";
                            // When the mechanism hides gold weight, the weight is zeroed and left
                            // out of the text; otherwise this row's gold weight is appended.
                            if (priceMechanismModel != null && priceMechanismModel.GoldWeightShopMark == (int)yesNoMark.No)
                            {
                                resProduct.GoldWeight = 0;
                            }
                            else
                            {
                                goodsPar += $" ，金重：{item.GoldWeight}g";
                            }
                            // The inner number is added only when present.
                            goodsPar += item.InnerNumber.IsEmpty() ? "" : $"，NO编号：{item.InnerNumber}";
                            // Fee text appears only in unified-fee mode, or in no-fee art-pool
                            // mode below the group weight, with fees open and the product not
                            // limited-time. Otherwise both fees are zeroed, so the entry shows no
                            // fee either.
                            if (((priceMechanismModel != null && priceMechanismModel.PriceAddMode == (int)PriceAddMode.统一工费) || (priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池不显示工费 && !reachGroupGoldWeight)) && priceMechanismModel.FeeOpenMark == (int)yesNoMark.Yes && !limitedTime)
                            {
                                // The piece fee segment is added only when that fee is above zero.
                                goodsPar +=
                                        $"，{SaleOtherFeePrice}：￥{resProduct.SaleOtherFeePrice}/g" + (resProduct.AccessoryFeePrice > 0 ? $"，件工费：￥{resProduct.AccessoryFeePrice}/件" : "");
                            }
                            else
                            {
                                resProduct.SaleOtherFeePrice = 0;
                                resProduct.AccessoryFeePrice = 0;
                            }
                            // The fixed-price tag goes on in art-pool mode with gold weight
                            // hidden, in no-fee art-pool mode at or above the group weight, or for
                            // limited-time products.
                            if ((priceMechanismModel != null && priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池 && priceMechanismModel.GoldWeightShopMark == (int)yesNoMark.No) || (priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池不显示工费 && reachGroupGoldWeight) || limitedTime)
                            {
                                goodsPar += "，一口价";
                            }
                            resProduct.GoodsParameters += goodsPar;
                        }
                        else
                        {
                            // The text is rebuilt from style number, gold type, category and an
                            // optional barcode, followed by line-separated weight, main stone,
                            // side stone and size segments and the certificate number. All of
                            // these are joined by nested SplicingLastChar calls over the expand
                            // fields.
                            resProduct.GoodsParameters = $"款号({product.GoodsNo}){product.GoldTypeName}{product.CategoryName}{(item.Barcode.IsNotEmpty() ? $"(条码{item.Barcode})" : "")}"
                                + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar("金重：", stockExpand.StockGoldWeight.ToString()), "g ") + CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar("总重：", stockExpand.StockTotalWeight), "g"))
                                + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar("主石：", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar(stockExpand.MSWeight, "ct"), CommonHelper.SplicingLastChar("/", stockExpand.MSNums) + " ") + CommonHelper.SplicingLastChar(stockExpand.MSColor, "色 ")) + CommonHelper.SplicingLastChar(stockExpand.MSClea, "净度"))
                                + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar("副石：", CommonHelper.SplicingLastChar(CommonHelper.SplicingLastChar(stockExpand.FSWeight, "ct"), CommonHelper.SplicingLastChar("/", stockExpand.FSNums))) ?? "")
                                + CommonHelper.SplicingLastChar("\n", CommonHelper.SplicingLastChar("尺寸：", CommonHelper.SplicingLastChar(stockExpand.StockSize, "# ")) ?? "")
                                + CommonHelper.SplicingLastChar("证书号：", stockExpand.CertificateNo);
                        }

                        // Only entries that passed the price check reach the result.
                        resProducts.Add(resProduct);
                    }

                }
            };
            //查询已购买商品//这里判断是否已带入购车
            //产品已勾选购车换库存条码
            foreach (var product in productLists)
            {
                // The second pass considers only products in stock-browse mode, and only when a
                // cart list was passed; products with no cart item are skipped.
                if (product.StockShowModel == (int)StockShowModel.库存浏览 && resWinCarts != null)
                {
                    // When several cart items share the same GoodsId, only the first supplies the
                    // gold weight shown below.
                    var resWinCartSer = resWinCarts.Where(t => t.GoodsId == product.ProductId).FirstOrDefault();
                    if (resWinCartSer == null)
                    {
                        continue;
                    }
                    // This entry is not mapped from a stock row, so GoodsParameters starts null
                    // and the `+=` below leaves exactly goodsPar.
                    ResProductStockList resProduct = new ResProductStockList();
                    //总工费 = 附加工费 + 其他工费
                    resProduct.AccessoryFeePrice = product.AccessoryFeePrice.ToDouble() + product.OtherFeePrice.ToDouble();
                    //获取价格机制相关参数信息 产品&加价明细id
                    PriceMechanismOauthInput priceMeOauthModel = priceCommon.GetPriceMechanismDetails(pMechanismEntity, product.PriceAddId, product.GoldTypeId, expendModel.Four9ToThree9Mark);
                    AllPriceMechanismModel priceMechanismModel = new AllPriceMechanismModel();
                    //映射基础克价字段
                    CopyProperties(priceMeOauthModel, priceMechanismModel);
                    //产品加价
                    if (priceMechanismModel.IsNotEmpty())
                    {
                        priceMechanismModel.GoldTypePriceBase = priceMechanismModel.GoldTypePriceBase ?? allGoldTypePriceList.Where(n => n.GoldTypeId == product.GoldTypeId).FirstOrDefault()?.GoldTypePriceBase;
                        double selectGoldPrice = OwnDataConvert.GetBasePrice(winGoldPriceList, priceMechanismModel.GoldTypePriceBase);
                        // Cost is always computed here with the product's minimum gold weight;
                        // fixed-price products then overwrite it with the product's own cost.
                        resProduct.CostPrice = priceCommon.PlatformPriceAdd(selectGoldPrice, product, product.SellPrice.ToString(), product.MinGoldWeight, product.SaleOtherFeePrice);

                        if (product.ProductFixedPriceMark == (int)sysConst.yesNoMark.Yes)
                        {
                            //核价价格赋值成本价
                            resProduct.CostPrice = product.CostPrice;
                        }
                        //计算获得标签价价格
                        (double OrderInput1, string priceS, double OrderInput2, double OrderInput3) temp = priceCommon.GetStockSellingPrice(selectGoldPrice, resProduct.CostPrice.ToString(), resProduct, product.MinGoldWeight, product.SaleOtherFeePrice, priceMechanismModel, product.MinGoldWeight);
                        // The minimum gold weight serves both as the weight and as the minimum,
                        // since there is no stock row.
                        var goldPrice = temp.OrderInput1;
                        var sellPrice = temp.priceS;
                        var saleOtherFeePrice = temp.OrderInput2;
                        var accessoryFeePrice = temp.OrderInput3;

                        resProduct.GoldPrice = (Math.Round(goldPrice, 2, MidpointRounding.AwayFromZero));
                        // Unlike the first pass, the sell price is kept unrounded.
                        resProduct.SellPrice = (sellPrice.ToDouble());
                        resProduct.SaleOtherFeePrice = (Math.Round((saleOtherFeePrice), 2, MidpointRounding.AwayFromZero));
                        resProduct.AccessoryFeePrice = (Math.Round((accessoryFeePrice), 0, MidpointRounding.AwayFromZero));

                        // Any MainStoneMark other than 1 becomes 0.
                        resProduct.MainStoneMark = product.MainStoneMark.ToInt() == 1 ? 1 : 0;

                        //价格机制--多判断
                        String SaleOtherFeePrice = "精品工费";
                        // Same threshold and fee-clearing rule as the first pass, applied to the
                        // cart product.
                        bool reachGroupGoldWeight = priceMechanismModel.GroupGoldWeight.Value.ToDouble() >= product.MinGoldWeight;
                        if (priceMechanismModel.FeeOpenMark == (int)yesNoMark.No || priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池 || (priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池不显示工费 && reachGroupGoldWeight))
                        {
                            resProduct.SaleOtherFeePrice = 0;
                            resProduct.AccessoryFeePrice = 0;
                            SaleOtherFeePrice = "";
                        }

                        if (resProduct.SellPrice != 0 && resProduct.CostPrice < resProduct.SellPrice)
                        {
                            var goodsPar = "";
                            // As in the first pass, limitProducts must be non-null, and a listed
                            // product suppresses fee text and gets the fixed-price tag.
                            bool limitedTime = limitProducts.Any(n => n.DataId == product.ProductId);

                            if (priceMechanismModel != null && priceMechanismModel.GoldWeightShopMark == (int)yesNoMark.No)
                            {
                                resProduct.GoldWeight = 0;
                            }
                            else
                            {
                                // The weight shown comes from the cart item, not the product, and
                                // a trailing comma is appended before the next segment.
                                goodsPar += $" ，金重：{resWinCartSer?.GoldWeight}g，";
                            }
                            // Fee text follows the same mode, fee-switch and limited-time rules as
                            // the first pass.
                            if (((priceMechanismModel != null && priceMechanismModel.PriceAddMode == (int)PriceAddMode.统一工费) || (priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池不显示工费 && !reachGroupGoldWeight)) && priceMechanismModel.FeeOpenMark == (int)yesNoMark.Yes && !limitedTime)
                            {
                                goodsPar +=
                                        $"，{SaleOtherFeePrice}：￥{resProduct.SaleOtherFeePrice}/g" + (resProduct.AccessoryFeePrice > 0 ? $"，件工费：￥{resProduct.AccessoryFeePrice}/件" : "");
                            }
                            else
                            {
                                resProduct.SaleOtherFeePrice = 0;
                                resProduct.AccessoryFeePrice = 0;
                            }
                            // The fixed-price tag uses the same three conditions as the first
                            // pass.
                            if ((priceMechanismModel != null && priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池 && priceMechanismModel.GoldWeightShopMark == (int)yesNoMark.No) || (priceMechanismModel != null && priceMechanismModel.PriceAddMode == (int)PriceAddMode.吉祥经典艺术池不显示工费 && reachGroupGoldWeight) || limitedTime)
                            {
                                goodsPar += "，一口价";
                            }

                            resProduct.GoodsParameters += goodsPar;
                            // Title and ProductId are set only on entries that are kept; the
                            // rename below runs after the trailing space is added.
                            resProduct.Title = product.Title + " ";
                            resProduct.ProductId = product.ProductId;

                            //足金九九九九显示为足金
                            if (expendModel.Four9ToThree9Mark && product.Four9ToThree9Mark == 1)
                            {
                                // Only the entry is renamed here, not the product object.
                                resProduct.Title = resProduct.Title.Replace("足金999.9", "足金999");
                                resProduct.GoodsParameters = resProduct.GoodsParameters.Replace("足金999.9", "足金999");
                            }
                            resProducts.Add(resProduct);
                        }
                    }
                }
            }
            // Entries from stock rows come first, followed by those from cart items.
            return resProducts;
        }
    }
}
