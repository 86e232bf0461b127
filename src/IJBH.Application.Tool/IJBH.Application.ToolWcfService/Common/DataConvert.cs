/*
 * Recomputes retail prices for store-facing product lists, stock lists and cart lines, then turns
 * add-to-cart requests into goods that carry those prices. Each of the three list converters
 * follows the same steps. It loads the customer's rate packages with UseMode 2 and, when any
 * exist, their tiered processing fees. For each entry it then matches a package by GoldTypeFeeId,
 * passes the summed fees through GetAddFeePrice to pick a tier, and hands the result to
 * GetMallSellPrice for a rounded sell price. The product converter also builds fee texts, colored
 * tags and a device-specific cover URL. AddWinCartConvert copies prices out of such lists,
 * matching by barcode or product id.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.AliOss;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using zbs_Client_References.IZhaoJinDataApiServiceReference;
using zbs_Client_References.IZhaoJinOrderApiServiceReference;
using zbs_Client_References.IZhaoJinCommonServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Holds only static helpers with no fields, so each converter queries rate packages and tiers
    /// afresh on every call.
    /// </summary>
    public static class DataConvert
    {
        public static List<ResWinProductList> ResToPlusWinProductList(List<ResWinProductList> Products, int Device, ClientCustomerMainEntity customer, ResGetWinAccountPLUSInfo accountPLUSInfo)
        {
            List<ResWinProductList> ResultList = new List<ResWinProductList>();

            // PlusMark 2 marks a customer whose price skips the configured Rate factor in
            // GetMallSellPrice; a missing mark counts as 0.
            int plus = customer?.PlusMark ?? 0;
            // The suffix is chosen once by device type and appended to every cover picture below.
            string cssParam = OssImage.GetOssImageByDevice(Device);

            // These are the customer's rate packages with UseMode 2; each product later uses the
            // first one whose GoldTypeFeeId matches its own.
            List<ClientSaleRateEntity> clientSaleRateEntiys = new StoreClientSaleRateBLL()
                .GetEntitysByField(t => t.StoreCustomerId == customer.CustomerId && t.UseMode == 2)
                .ToList();//获取分成套餐信息
            List<ClientSaleRateAddFeeEntity> clientSaleRateAddFees = new List<ClientSaleRateAddFeeEntity>(); //获取的是加工费
            // Tiered fees are fetched only when packages exist, filtered by the comma-joined
            // SaleRateIds; otherwise the list stays empty and GetAddFeePrice returns its input.
            if (clientSaleRateEntiys != null && clientSaleRateEntiys.Count() > 0)
            {
                clientSaleRateAddFees = new StoreClientSaleRateAddFeeBLL()
                .GetList(new { ClientSaleRateIds = string.Join(",", clientSaleRateEntiys.Select(t => t.SaleRateId).ToArray()), QueryMode = 2 }.ToJson())
                .ToList();//获取配置的阶梯加工费信息
            }



            foreach (var item in Products)
            {
                var SkuNo = item.GoodsNo;

                if (plus == 2)
                {
                    Str.GetProductCode(customer.CustomerIntId ?? 0, item.ProductIntId);
                }
                string watermark = Str.Base64Encode(System.Text.Encoding.UTF8, "NO：" + item.GoodsNo).Replace("/", "_").Replace("+", "-");
                string classicWatermark = $"/watermark,type_d3F5LXplbmhlaQ,size_26,text_{watermark},y_20,x_20";

                // Cost, gold unit price, base fee, other fee and accessory fee of the product are
                // the inputs to GetMallSellPrice below.
                double ftb = item.CostPrice;
                double tcz = item.GoldPrice;
                double clfy = item.SaleFeePrice.ToDouble();
                double qtfy = item.SaleOtherFeePrice.ToDouble();
                double farf = item.AccessoryFeePrice.ToDouble();
                int cpkdtcfybs = item.GoldTypeFeeId;

                //查询兑金公式
                ClientSaleRateEntity model = clientSaleRateEntiys.FirstOrDefault(x => x.GoldTypeFeeId == item.GoldTypeFeeId);
                // Unit code 2 charges the fee per gram of gold weight and any other code is a flat
                // unit price; together the two types pick the formula in GetMallSellPrice.
                EnumFeeType goldWeightModel = item.SaleFeePriceUnit == 2
                    ? EnumFeeType.MathGoldWeightMultiply
                    : EnumFeeType.UnitPrice;

                EnumAddFeeType serviceCost = item.SaleOtherFeePriceUnit == 2
                    ? EnumAddFeeType.MathGoldWeightMultiply
                    : EnumAddFeeType.UnitPrice;

                // The base and other fees are summed, and the sum selects a processing-fee tier of
                // the matched package. For example, 20 + 15 = 35 falls in a tier running from 30
                // up to but not including 50 and is replaced by that tier's fee; without a match
                // the sum itself is kept.
                var MallFeeProcess = GetAddFeePrice(clfy + qtfy, model?.SaleRateId, clientSaleRateAddFees);
                // StockShowModel 1 leaves the accessory fee out of the price.
                if (item.StockShowModel == 1)
                {
                    farf = 0;
                }
                // clfy and tcz are passed both by ref and by value, and the method first resets
                // them from the by-value copies. So clfy comes back unchanged and tcz comes back
                // as the package-adjusted gold price. The product's minimum gold weight is the
                // weight priced here.
                var MallSelePrice = GetMallSellPrice(plus, item.MinGoldWeight, ref clfy, ref MallFeeProcess, ref tcz, farf, serviceCost, goldWeightModel, clfy, qtfy, tcz, model, ftb);
                ResWinProductList priceEntity = new ResWinProductList();
                
                priceEntity = item;
                priceEntity.SaleFeePrice = clfy;
                priceEntity.SaleOtherFeePrice = MallFeeProcess;
                priceEntity.SellPrice = MallSelePrice;
                priceEntity.GoldPrice = tcz;
                //优先展示加价
                if (model != null)
                {

                    // Only gold-price packages (SaleRateType 1) turn on the fee and add-fee show
                    // marks; other packages leave the marks as they were.
                    if (model.SaleRateType == 1)
                    {
                        priceEntity.FeeShowMark = 1;
                        priceEntity.AddFeeShowMark = 1;

                    }
                }
                //费用说明
                priceEntity.FeeStr =  ConvertMethod.GetFeeStr(item.PriceMechanismId, item.SaleFeePrice.ToDouble(), plus.ToInt(), 0, item.SaleFeePriceUnit);
                priceEntity.AddFeeStr = ConvertMethod.GetAddFeeStr(item.PriceMechanismId, item.SaleOtherFeePrice.ToDouble(), plus.ToInt(), 0, item.SaleOtherFeePriceUnit);
                // The fee texts above are built before this step, so they still read the fee
                // values. For any mechanism other than these three, both fee prices are then
                // cleared to 0.
                if (priceEntity.PriceMechanismId != EnumPriceMechanism.AUPriceMechanism && priceEntity.PriceMechanismId != EnumPriceMechanism.PriceMechanismJTJJ && priceEntity.PriceMechanismId != EnumPriceMechanism.PriceMechanismPT950) {
                    priceEntity.SaleFeePrice = 0;
                    priceEntity.SaleOtherFeePrice = 0;
                }

                // A null tag string becomes empty and trailing commas are removed, so "A,B,"
                // yields "A,B".
                var tagsStrs = priceEntity.TagsStr == null ? "" : priceEntity.TagsStr;
                priceEntity.TagsStr = tagsStrs.TrimEnd(',');

                // Full-width commas are normalised to ASCII before splitting. An empty string
                // splits into one empty entry, which the loop skips, leaving Tags as an empty
                // array.
                string[] tagsArr = priceEntity.TagsStr.Replace("，", ",").Split(',');
                if (tagsArr != null)
                {
                    var tags = new List<PlusTags>();
                    foreach (var tagItem in tagsArr)
                    {
                        if (tagItem == "")
                        {
                            continue;
                        }
                        var tagModel = new PlusTags() { TagName = tagItem };
                        // Each known tag name gets its own font color, and any other name falls
                        // back to the default color.
                        switch (tagItem)
                        {
                            case "新品":
                                tagModel.FontColor = "#ff0071";
                                break;
                            case "精品":
                                tagModel.FontColor = "#ff7e00";
                                break;
                            case "热销":
                                tagModel.FontColor = "#ff0000";
                                break;
                            case "5G":
                                tagModel.FontColor = "#e514e8";
                                break;
                            case "3D":
                                tagModel.FontColor = "#6700d1";
                                break;
                            case "IP":
                                tagModel.FontColor = "#006cff";
                                break;
                            case "爆":
                                tagModel.FontColor = "#ff0000";
                                break;
                            case "惠":
                                tagModel.FontColor = "#ff0000";
                                break;
                            default:
                                tagModel.FontColor = "#6700d1";
                                break;
                        }
                        tags.Add(tagModel);
                    }
                    priceEntity.Tags = tags.ToArray();
                }
                priceEntity.MinGoldWeight = item.MinGoldWeight;
                priceEntity.MaxGoldWeight = item.MaxGoldWeight;
                // Any existing query string is cut off before the device suffix is appended, so
                // a.jpg?x=1 becomes a.jpg plus the suffix, while a URL without '?' keeps its full
                // text. CoverPicture must not be null here.
                int queryIndex = item.CoverPicture.IndexOf('?');
                priceEntity.CoverPicture = (queryIndex >= 0 ? item.CoverPicture.Substring(0, queryIndex) : item.CoverPicture) + cssParam;
                // Mark, mechanism type, no-stock mark and style are all derived from
                // PriceMechanismId alone.
                priceEntity.PriceMechanismMark = ConvertMethod.GetPriceMechanismMark(priceEntity.PriceMechanismId);
                priceEntity.PriceMechanismType = ConvertMethod.GetPriceMechanismType(priceEntity.PriceMechanismId);
                priceEntity.PriceMechanismType = ConvertMethod.GetPriceMechanismType(priceEntity.PriceMechanismId);
                priceEntity.NoStockMark = ConvertMethod.GetNoStockMark(priceEntity.PriceMechanismId);
                //旧产品是up 新产品是special item.SpecialMark
                priceEntity.SpecialMark = item.SpecialMark;
                priceEntity.CssStyle = ConvertMethod.GetStyleMark(priceEntity.PriceMechanismId);
                if (priceEntity.OrderCount == 0)
                {
                    priceEntity.OrderCount = (Str.GetNumOne(1)).ToInt();
                }
                priceEntity.OrderCount = item.OrderCount.ToInt();
                ResultList.Add(priceEntity);
            }
            return ResultList;
        }

        /// <summary>
        /// Reprices each stock entry of one product for the customer and keeps input order. Gold
        /// price and cost come from the stock entry, while the fees come from the parent product
        /// and are 0 when product is null.
        /// </summary>
        public static List<ResWinProductStockList> ResToWinProductStockList(List<ResWinProductStockList> stockEntityList, ResWinProductList product, ClientCustomerMainEntity customer, ResGetWinAccountPLUSInfo accountPLUSInfo)
        {
            List<ResWinProductStockList> ResultList = new List<ResWinProductStockList>();
            int plus = customer.PlusMark ?? 0; //普通用户
            //查询兑金公式
            
            List<ClientSaleRateEntity> clientSaleRateEntiys = new StoreClientSaleRateBLL()
                .GetEntitysByField(t => t.StoreCustomerId == customer.CustomerId && t.UseMode == 2)
                .ToList();//获取分成套餐信息
            List<ClientSaleRateAddFeeEntity> clientSaleRateAddFees = new List<ClientSaleRateAddFeeEntity>();//获取的是加工费
            if (clientSaleRateEntiys != null && clientSaleRateEntiys.Count() > 0)
            {
                clientSaleRateAddFees = new StoreClientSaleRateAddFeeBLL()
                .GetList(new { ClientSaleRateIds = string.Join(",", clientSaleRateEntiys.Select(t => t.SaleRateId).ToArray()), QueryMode = 2 }.ToJson())
                .ToList();//获取配置的阶梯加工费信息
            }


            foreach (var stockItem in stockEntityList)
            {
                var item = new ResWinProductStockList();
                // The entry is copied into a new instance, and afterwards only GoldPrice,
                // SellPrice and SaleOtherFeePrice are overwritten.
                CommonMethod.Mapper(stockItem, ref item);

                double ftb = stockItem.CostPrice;
                double tcz = stockItem.GoldPrice;
                double clfy = product?.SaleFeePrice.ToDouble() ?? 0;
                double qtfy = product?.SaleOtherFeePrice.ToDouble() ?? 0;
                double farf = product == null ? 0 : product.AccessoryFeePrice;
                int cpkdtcfybs = stockItem.GoldTypeFeeId;
                
                ClientSaleRateEntity model = clientSaleRateEntiys.FirstOrDefault(x => x.GoldTypeFeeId == stockItem.GoldTypeFeeId);
                // Here the fee types come from the stock entry's own SaleFeeType and
                // SaleOtherFeeType codes, with 2 meaning per gram as in the product converter.
                EnumFeeType goldWeightModel = stockItem.SaleFeeType == 2
                    ? EnumFeeType.MathGoldWeightMultiply
                    : EnumFeeType.UnitPrice;

                EnumAddFeeType serviceCost = stockItem.SaleOtherFeeType == 2
                    ? EnumAddFeeType.MathGoldWeightMultiply
                    : EnumAddFeeType.UnitPrice;
                //计算加价信息
                var MallFeeProcess = GetAddFeePrice(clfy + qtfy, model?.SaleRateId, clientSaleRateAddFees);
                // The accessory fee is dropped only when a product is given and its StockShowModel
                // is 1.
                if (product != null && product.StockShowModel == 1)
                {
                    farf = 0;
                }
                //重新计算零售端的价格
                var MallSelePrice = GetMallSellPrice(plus, stockItem.GoldWeight,ref clfy, ref MallFeeProcess, ref tcz,farf, serviceCost, goldWeightModel, clfy, qtfy, tcz, model,ftb);

                
                // Unlike the product list, the stock entry's actual GoldWeight is priced, so each
                // piece gets its own price.
                item.GoldPrice = tcz;
                item.SellPrice = MallSelePrice;
                item.SaleOtherFeePrice= MallFeeProcess;
                ResultList.Add(item);
            }
            return ResultList;
        }
        /// <summary>
        /// 购物车转换
        /// </summary>
        public static List<ResWinCartList> ResToWinCartList(List<ResWinCartList> ResWinCartList, List<ResWinProductList> winProductLists, int Device, ClientCustomerMainEntity customer)
        {
            // Cart lines are matched to products by GoodsId against ProductId; gold price and fees
            // come from the product, and the cost comes from the cart line.
            List<ResWinCartList> ResultList = new List<ResWinCartList>();
            var cssParam = OssImage.GetOssImageByDevice(Device);
            int plus = customer.PlusMark ?? 0; //普通用户
            //查询兑金公式

            List<ClientSaleRateEntity> clientSaleRateEntiys = new StoreClientSaleRateBLL()
                .GetEntitysByField(t => t.StoreCustomerId == customer.CustomerId && t.UseMode == 2)
                .ToList();//获取分成套餐信息
            List<ClientSaleRateAddFeeEntity> clientSaleRateAddFees = new List<ClientSaleRateAddFeeEntity>();//获取的是加工费
            if (clientSaleRateEntiys != null && clientSaleRateEntiys.Count() > 0)
            {
                clientSaleRateAddFees = new StoreClientSaleRateAddFeeBLL()
                .GetList(new { ClientSaleRateIds = string.Join(",", clientSaleRateEntiys.Select(t => t.SaleRateId).ToArray()), QueryMode = 2 }.ToJson())
                .ToList();//获取配置的阶梯加工费信息
            }

            foreach (var cartItem in ResWinCartList)
            {
                var product = winProductLists.Find(t => t.ProductId == cartItem.GoodsId);

                var item = new ResWinCartList();
                item = cartItem;



                double ftb = item.CostPrice;
                // When no product matches, gold price and fees are 0 and both fee types fall back
                // to unit price. No package matches either, because an int GoldTypeFeeId never
                // equals null. The price then becomes cost × 3, times Rate for customers whose
                // PlusMark is not 2.
                double tcz = product?.GoldPrice ?? 0;
                double clfy = product?.SaleFeePrice.ToDouble() ?? 0;
                double qtfy = product?.SaleOtherFeePrice.ToDouble() ?? 0;
                double farf = product == null ? 0 : product.AccessoryFeePrice;
                int cpkdtcfybs = product?.GoldTypeFeeId ?? 0;

                //查询兑金公式
                ClientSaleRateEntity model = clientSaleRateEntiys.FirstOrDefault(x => x.GoldTypeFeeId == product?.GoldTypeFeeId);
                EnumFeeType goldWeightModel = product?.SaleFeePriceUnit == 2
                    ? EnumFeeType.MathGoldWeightMultiply
                    : EnumFeeType.UnitPrice;

                EnumAddFeeType serviceCost = product?.SaleOtherFeePriceUnit == 2
                    ? EnumAddFeeType.MathGoldWeightMultiply
                    : EnumAddFeeType.UnitPrice;

                //计算加价信息
                var MallFeeProcess = GetAddFeePrice(clfy + qtfy, model?.SaleRateId, clientSaleRateAddFees);
                if (product != null && product.StockShowModel == 1)
                {
                    farf = 0;
                }
                // The cart line's own GoldWeight is the weight priced.
                var MallSelePrice = GetMallSellPrice(plus, item.GoldWeight, ref clfy, ref MallFeeProcess, ref tcz, farf, serviceCost, goldWeightModel, clfy, qtfy, tcz, model, ftb);

                // Only SellPrice and SaleOtherFeePrice are written back; the line's GoldPrice is
                // left as it came in.
                item.SellPrice = MallSelePrice;
                item.SaleOtherFeePrice = MallFeeProcess;
                ResultList.Add(item);
            }

            return ResultList;
        }

        /// <summary>
        /// 添加购物车参数转换，根据门店获取的价格重新修改
        /// </summary>
        public static List<WinGoods> AddWinCartConvert(this ReqAddWinCart data, List<ResWinProductStockList> winProductStockLists, List<ResWinProductList> winProductLists)
        {
            //1.转换为参数列表
            List<WinGoods> winGoodsList = new List<WinGoods>();
            // Each requested item is repriced from the given lists; with lists produced by the
            // converters above, these are the recomputed store prices. Items that match nothing
            // are dropped, so the result can be shorter than data.GoodsList.
            foreach (var item in data.GoodsList)
            {
                var winGoodsModel = new WinGoods();
                winGoodsModel = item;
                // A barcode selects a specific stock piece and its price. Without a barcode the
                // item is priced from the product found by ProductId.
                if (!item.Barcode.IsEmpty())
                {
                    var barcode = item.Barcode;
                    //1.1精选库存，取精选库存参数
                    var stockModel = winProductStockLists.FirstOrDefault(x => x.Barcode == barcode);
                    if (stockModel != null)
                    {
                        winGoodsModel.SellPrice = stockModel.SellPrice;
                        winGoodsModel.GoldPrice = stockModel.GoldPrice;
                        // SaleFeePrice is sent as 0 because SaleOtherFeePrice already holds the
                        // GetAddFeePrice result, which was built from the sum of both fees.
                        winGoodsModel.SaleFeePrice = 0;
                        winGoodsModel.SaleOtherFeePrice = stockModel.SaleOtherFeePrice;
                    }
                    else
                    {
                        //防止条码和库存不匹配
                        continue;
                    }
                }
                else
                {
                    //1.2精选定制-取产品参数
                    var product = winProductLists.Where(x => x.ProductId == item.ProductId).FirstOrDefault();
                    if (product == null)
                    {
                        //防止条码和产品ID不匹配
                        continue;
                    }
                    //优先取上面的
                    if (product != null)
                    {
                        // Same price fields as the stock case, taken from the product entry
                        // instead.
                        winGoodsModel.SellPrice = product.SellPrice;
                        winGoodsModel.GoldPrice = product.GoldPrice;
                        winGoodsModel.SaleFeePrice = 0;
                        winGoodsModel.SaleOtherFeePrice = product.SaleOtherFeePrice;
                    }
                }
                winGoodsList.Add(winGoodsModel);
            }
            return winGoodsList;
        }
        /// <summary>
        /// 阶梯加工费计算
        /// </summary>
        public static double GetAddFeePrice(this double MallSaleFeePrice, string SaleRateId, List<ClientSaleRateAddFeeEntity> clientSaleRateAddFees)
        {
            // The fee is converted to decimal so it can be compared with the decimal tier bounds.
            decimal reqMallSaleFeePrice = MallSaleFeePrice.ToDecimal();
            //加工费阶梯取SaleRateEntity

            try
            {
                if (clientSaleRateAddFees != null && clientSaleRateAddFees.Count() > 0)
                {
                    // A tier matches when its SaleRateId equals the given id and ProcessFeeStart
                    // <= fee < ProcessFeeEnd, and the first match wins. With tiers [0,50) and
                    // [50,100), a fee of 50 falls in the second. A null id finds no tier unless a
                    // tier's id is null as well.
                    var clientSaleRateAddFee = clientSaleRateAddFees.Where(t => t.SaleRateId == SaleRateId && t.ProcessFeeStart <= reqMallSaleFeePrice && t.ProcessFeeEnd > reqMallSaleFeePrice).FirstOrDefault();
                    if (clientSaleRateAddFee != null)
                    {
                        // The tier's fixed ProcessFee replaces the summed fee outright rather than
                        // being added to it.
                        MallSaleFeePrice = clientSaleRateAddFee.ProcessFee.ToDouble();
                    }
                }
            }
            catch (Exception e)
            {
            }

            // With no tiers, no match, or an exception during the lookup, the input fee is
            // returned unchanged.
            return MallSaleFeePrice;
        }


        /// <summary>
        /// Computes the retail price from a rate package and returns it rounded to a whole number.
        /// MallGoldPrice and MallFee are reset from BaseGoldPrice and BaseFee before use, and
        /// MallProcessFee is only read.
        /// </summary>
        public static double GetMallSellPrice(int PlusMalk, double GoldWeight, ref double MallFee, ref double MallProcessFee, ref double MallGoldPrice, double AccessoriesPrice, EnumAddFeeType AddFeeType, EnumFeeType FeeType, double BaseFee, double AddFee, double BaseGoldPrice, ClientSaleRateEntity saleRateModel, double CostPrice)
        {

            if (Config.GetValue("AU750Rate") != null)
            {
                var AU750Rate = Config.GetValue("AU750Rate").ToDouble();
            }

            double DoveTotal = 0;//计算比例后实际零售价
            MallGoldPrice = BaseGoldPrice;
            MallFee = BaseFee;

            //取配置中的重量比
            var Rate = Config.GetValue("Rate").ToDouble();
            // Rate comes from configuration and later multiplies the total for non-PLUS customers.
            // BaoLiushu is the cost multiplier and stays 1 unless a path below sets it.
            double BaoLiushu = 1;

            // There are three pricing paths: no package gives cost × 3, a SaleRateType other than
            // 1 gives cost × the package's UnitRate, and type 1 prices by gold weight.
            if (saleRateModel != null)
            {
                if (saleRateModel.SaleRateType == 1)
                {
                    // UnitGoldPriceMode 1 adds the package's UnitGoldPrice to the base gold price;
                    // any other mode replaces the base gold price with it.
                    if (saleRateModel.UnitGoldPriceMode == 1)
                    {
                        MallGoldPrice += saleRateModel.UnitGoldPrice.ToDouble();
                        // If either fee type is not per gram, the processing fee is applied per
                        // gram, so weight 5, gold 420 and fee 30 give 5 × (420 + 30) = 2250. Only
                        // when both types are per gram is the fee added once: 5 × 420 + 30 = 2130.
                        if (FeeType != EnumFeeType.MathGoldWeightMultiply ||
                       AddFeeType != EnumAddFeeType.MathGoldWeightMultiply)
                        {
                            DoveTotal = GoldWeight * (MallGoldPrice + MallProcessFee);
                        }
                        else if (FeeType == EnumFeeType.MathGoldWeightMultiply &&
                          AddFeeType == EnumAddFeeType.MathGoldWeightMultiply)
                        {
                            DoveTotal = GoldWeight * MallGoldPrice + MallProcessFee;
                        }
                        // Accessories are added only on this path, e.g. 2250 + 100 = 2350.
                        DoveTotal += AccessoriesPrice;
                    }
                    else
                    {
                        // The price is weight × the package's gold price. BaoLiushu is still 1
                        // here, so the multiplication keeps the value, and fees and accessories
                        // are left out.
                        MallGoldPrice = saleRateModel.UnitGoldPrice.ToDouble();
                        DoveTotal = GoldWeight * MallGoldPrice;
                        DoveTotal *= BaoLiushu;
                    }
                }
                else
                {
                    // For a cost-based package, cost 1000 with UnitRate 2.5 gives 2500.
                    BaoLiushu = saleRateModel.UnitRate.ToDouble();
                    DoveTotal = CostPrice * BaoLiushu;
                }
            }
            else
            {
                // With no package the default multiplier is 3, so cost 1000 gives 3000.
                BaoLiushu = 3;
                DoveTotal = CostPrice * BaoLiushu;
            }

            //判断是否能取到比例，default是3
            if (PlusMalk != 2)
            {
                //Plus客户不乘该系数
                DoveTotal *= Rate;
            }

            // For non-PLUS customers the total was multiplied by Rate above, e.g. 2350 × 1.2 =
            // 2820. Rounding is to whole units with halves going away from zero, so 2820.5 becomes
            // 2821.
            return Math.Round(DoveTotal, 0, MidpointRounding.AwayFromZero);
        }

    }
}
