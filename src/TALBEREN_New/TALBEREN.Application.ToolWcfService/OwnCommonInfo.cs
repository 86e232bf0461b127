/*
 * Prepares product-list queries and computes mall prices for the store's service layer.
 * GetsInlayProductSearch cleans a list request in place, turns its sort fields into an order-by
 * string on the output Pagination, and builds up a cache key while deciding whether the result may
 * be cached. It reads special-offer details and a customer's collection, and either can end the
 * request early with a warning. The private pricing helpers work out a price from gold weight,
 * gold price and fees, take a multiplier from configuration or a client's add-price settings, and
 * look up batch add-price values by range. GetBasePrice and GetClientAddPriceId look up a base
 * gold price and an add-price id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using EnumPlusMark = TALBEREN.Application.ToolEntity.WisdomStoreWcfService.EnumPlusMark;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// Mutates the request and fills the ref outputs: page gets the order-by and paging,
        /// redisKey is extended with one suffix per single-valued filter, and redisflag is narrowed
        /// step by step. The method never sets redisflag to true on its own, so the caller must
        /// pass true for caching to be possible. On an early return, result holds a warning and
        /// page, redisKey and redisflag keep whatever they held at that point.
        /// </summary>
        public static void GetsInlayProductSearch(this ReqInlayProductList data, ref Pagination page, ref ResEntity<List<ResInlayProductList>> result, ref string redisKey, ref bool redisflag, RequestHead<ClientEntity> Client = null)
        {
            // A null Client is passed on as null to ZJCommonInfo.
            RequestHead<ClientEntity> clientEntity = null;
            if (Client != null)
            {
                clientEntity = Client;
            }

            if (data.ProductSearch == null)
            {
                data.ProductSearch = new InlayProductSearch();
            }

            if (data.Pagination == null)
            {
                data.Pagination = new ToolEntity.Common.Pagination()
                {
                    Page = 1,
                    Rows = 20
                };
                // When specific products are asked for and no paging was given, the page size is
                // set to the number of ids so they all come back on one page: 7 ids give Rows = 7.
                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    data.Pagination.Rows = data.ProductSearch.ProductId.Count();
                }
            }

            // Sidx must be a comma-separated list of word or dotted names, each optionally
            // followed by asc or desc. Anything else, such as text with brackets or quotes, is
            // replaced by CreateDate.
            if (!string.IsNullOrWhiteSpace(data.Pagination.Sidx) && !IsSortExpression(data.Pagination.Sidx))
                data.Pagination.Sidx = "CreateDate";
            // Any Sord other than asc or desc, allowing surrounding spaces and any letter case, is
            // cleared.
            if (!string.IsNullOrWhiteSpace(data.Pagination.Sord) && !Regex.IsMatch(data.Pagination.Sord, @"^\s*(asc|desc)\s*$", RegexOptions.IgnoreCase))
                data.Pagination.Sord = "";

            if (data.Pagination.Sidx.IsEmpty())
                data.Pagination.Sidx = "CreateDate";

            if (string.IsNullOrWhiteSpace(data.Pagination.Sidx))
            {
                data.Pagination.Sidx = "SortCode ASC,OrderCount DESC,CreateDate DESC";
            }
            // A bare CreateDate in any letter case becomes SortCode first and then newest first.
            if (!string.IsNullOrWhiteSpace(data.Pagination.Sidx) && data.Pagination.Sidx.ToLower().Equals("createdate"))
            {
                data.Pagination.Sidx = "SortCode ASC,CreateDate DESC";
            }
            // ComparePage builds the output page. The same CreateDate rewrite is applied again to
            // its sidx, and every later sort adjustment changes page, not data.Pagination.
            page = data.Pagination.ComparePage();
            if (!string.IsNullOrWhiteSpace(page.sidx) && page.sidx.ToLower().Equals("createdate"))
            {
                page.sidx = "SortCode ASC,CreateDate DESC";
            }

            // NewMark is not used as a column. It is rewritten to CreateDate, with SortCode
            // descending as a tie-break.
            if (!page.sidx.IsEmpty() && page.sidx.Contains("NewMark"))
            {
                page.sidx = page.sidx.Replace("NewMark", "CreateDate");
                page.sidx = page.sidx + ", SortCode Desc";
            }

            // When sidx is exactly CreateDate or empty and no direction was given, the default
            // order is SortCode, then CreateDate, both descending, then GoodsNo.
            if (page.sidx == "CreateDate" && page.sord == "")
            {
                page.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
            }
            if (page.sidx == "" && page.sord == "")
            {
                page.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
            }

            if (!page.sidx.IsEmpty() && page.sidx.Contains("FineMark"))
            {
                page.sidx = page.sidx + ", SortCode desc";
            }
            // A price sort also orders by MinGoldWeight in the same direction. For example, sidx
            // SellPrice with sord desc becomes "SellPrice desc,MinGoldWeight desc ".
            if (page.sidx.IsNotEmpty() && page.sidx.Contains("SellPrice"))
            {
                page.sidx = page.sidx + " " + page.sord + ",MinGoldWeight " + page.sord + " ";
            }

            // The SpecialMark goods filter replaces any chosen sort with NEWID(), which in SQL
            // Server gives a random row order.
            if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark == "SpecialMark")
            {
                page.sidx = " NEWID() ";
            }

            if (data.ProductSearch == null)
            {
                redisflag = true;
            }

            //第一优先级 ，ProductId ,是否只搜单个ProductId(注意只有ProductId只有一个元素时才可能会缓存）
            if (data.ProductSearch.ProductId.IsNotEmptyList())
            {
                // The single & evaluates both sides, which does not change the result here. Unlike
                // the blocks after it, this block runs whatever redisflag holds, so two or more
                // ids turn caching off even when it was off already.
                if (data.ProductSearch.ProductId.Count == 1 & redisflag == true)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.ProductId[0];
                    redisflag = true;
                }
                else
                {
                    redisflag = false;
                }
            }

            //是否只搜单个PriceMechanismIds(注意只有PriceMechanismIds只有一个元素时才可能会缓存）
            if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() & redisflag == true)
            {
                if (data.ProductSearch.PriceMechanismIds.Count == 1 & redisflag == true)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.PriceMechanismIds[0];
                    redisflag = true;
                }
                else
                {
                    redisflag = false;
                }
            }

            //是否只搜单个CategoryId(注意只有CategoryId只有一个元素时才可能会缓存）
            if (data.ProductSearch.CategoryId.IsNotEmptyList() & redisflag == true)
            {
                if (data.ProductSearch.CategoryId.Count == 1 & redisflag == true)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.CategoryId[0];
                    redisflag = true;
                }
                else
                {
                    redisflag = false;
                }
            }
            //是否只搜单个ClassificationId(注意只有ClassificationId只有一个元素时才可能会缓存）
            if (data.ProductSearch.ClassificationId.IsNotEmptyList() & redisflag == true)
            {
                if (data.ProductSearch.ClassificationId.Count == 1 & redisflag == true)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.ClassificationId[0];
                    redisflag = true;
                }
                else
                {
                    redisflag = false;
                }
            }
            //是否只搜单个CategoryItemId(注意只有CategoryItemId只有一个元素时才可能会缓存）
            if (data.ProductSearch.CategoryItemId.IsNotEmptyList() & redisflag == true)
            {
                if (data.ProductSearch.CategoryItemId.Count == 1 & redisflag == true)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.CategoryItemId[0];
                    redisflag = true;
                }
                else
                {
                    redisflag = false;
                }

            }
            //是否只搜单个GoldTypeItemId(注意只有GoldTypeItemId只有一个元素时才可能会缓存）
            if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList() && redisflag == true)
            {
                if (data.ProductSearch.GoldTypeItemId.Count == 1 & redisflag == true)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.GoldTypeItemId[0];
                    redisflag = true;
                }
                else
                {
                    redisflag = false;
                }
            }
            //是否只搜单个TagItemId(注意只有TagItemId只有一个元素时才可能会缓存）
            if (data.ProductSearch.TagItemId.IsNotEmptyList() && redisflag == true)
            {
                if (data.ProductSearch.TagItemId.Count == 1 & redisflag == true)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.TagItemId[0];
                    redisflag = true;
                }
                else
                {
                    redisflag = false;
                }
            }
            //StoneWeights ,是否只搜单个的范围时才可能会缓存）
            if (data.ProductSearch.StoneWeights.IsNotEmptyList() && redisflag == true)
            {
                // A stone-weight filter of one value or one pair is cached under all its values
                // joined by underscores. For example, [0.3, 0.5] appends "_0.3_0.5".
                if ((data.ProductSearch.StoneWeights.Count == 2 || data.ProductSearch.StoneWeights.Count == 1) & redisflag == true)
                {
                    redisKey = redisKey + "_" + string.Join("_", data.ProductSearch.StoneWeights);
                    redisflag = true;
                }
                else
                {
                    redisflag = false;
                }
            }

            //特价专区
            ZJCommonInfo ZJ = new ZJCommonInfo(clientEntity);
            List<SpecialDetailsEntity> specialDetailsEntities = null;
            if (data.ProductSearch.SpecialTypeId.IsNotEmptyList())
            {
                // Only the first special type id is looked up. If no details come back, the
                // request ends with a warning and "暂无数据".
                specialDetailsEntities = ZJ.GetSpecialDetails(new { SpecialTypeId = data.ProductSearch.SpecialTypeId.FirstOrDefault() }.ToJson()).ToList();
                if (!specialDetailsEntities.IsNotEmptyList())
                {
                    result.Code = EnumCode.警告;
                    result.Msg = "暂无数据";
                    return;
                }
                // The special-offer rows replace any ProductId filter the caller sent, so the
                // products are limited to that offer's DataIds.
                data.ProductSearch.ProductId = specialDetailsEntities != null ? specialDetailsEntities.Select(t => t.DataId).ToList() : null;
                if (redisflag)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.SpecialTypeId[0];
                    redisflag = true;
                }
            }
            if (data.ProductSearch.ProductTopId.IsNotEmptyList())
            {
                if (redisflag)
                {
                    redisKey = redisKey + "_" + data.ProductSearch.ProductTopId[0];
                    redisflag = true;
                }
            }
            List<CustomerCollectionEntity> customerEntity = null;
            if (data.ProductSearch.CollectorId.IsNotEmpty())
            {
                customerEntity = new StoreCustomerCollectionBLL().GetWcfPageList(new { UserId = data.ProductSearch.CollectorId }.ToJson()).ToList();
                if (!customerEntity.IsNotEmptyList())
                {
                    result.Code = EnumCode.警告;
                    result.Msg = "暂无数据";
                    return;
                }
                data.ProductSearch.ProductId = customerEntity.Select(t => t.ProductId).ToList();
                if (redisflag)
                {
                    // The key ends with the size of the collection, so adding or removing a
                    // favourite gives a different key instead of reusing a stale entry.
                    redisKey = redisKey + "_" + data.ProductSearch.CollectorId + $"_{customerEntity.Count()}";
                    redisflag = true;
                }
            }

            #region 最后才判断分页,以上的是缓存条件

            // Caching only applies to the first five pages. The key uses data.Pagination's Sidx
            // and Sord as cleaned above, not the rewritten page.sidx.
            if (data.Pagination != null && data.Pagination.Page <= 5 && redisflag == true)
            {
                redisKey = redisKey + "_" + data.Pagination.Page.ToString();
                redisKey = redisKey + "_" + data.Pagination.Rows.ToString();
                redisKey = redisKey + "_" + data.Pagination.Sidx;
                redisKey = redisKey + "_" + data.Pagination.Sord;
                redisflag = true;
            }
            else
            {
                redisflag = false;
            }

            // Because && binds tighter than ||, the redisflag test only joins the SizeStrEnd term.
            // In every case, a text search, a gold-weight bound or a size bound leaves redisflag
            // false.
            if (!data.ProductSearch.SearchString.IsEmpty() || data.ProductSearch.GoldWeightStart != 0 || data.ProductSearch.GoldWeightEnd != 0 || !data.ProductSearch.SizeStrStart.ToInt().IsEmpty() || !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty() && redisflag == true)
            {
                redisflag = false;
            }

            #endregion
        }


        /// <summary>
        /// Accepts one or more comma-separated names made of letters, digits, underscores and dots,
        /// each with an optional asc or desc in any case, with spaces allowed around them.
        /// </summary>
        private static bool IsSortExpression(string sidx)
        {
            return Regex.IsMatch(sidx, @"^\s*[\w.]+(\s+(asc|desc))?\s*(,\s*[\w.]+(\s+(asc|desc))?\s*)*$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Returns a price rounded to 2 decimals, half away from zero. A FeeType or AddFeeType of 2
        /// adds that fee once, and any other value adds it per gram. For example, with weight 5,
        /// gold price 400, Fee 20 and AddFee 10: both types 1 give 5*(400+20+10) = 2150, and both
        /// types 2 give 5*400+20+10 = 2030. Fee is passed by ref but is not changed here.
        /// </summary>
        static double GetPrice(EnumPlusMark enumPlusMark, double GoldWeight, ref double Fee, double AddFee, double GoldPrice, string PriceMechanismId = "", double SellPrice = 0, double AccessoriesPrice = 0, int FeeType = 1, int AddFeeType = 1)
        {
            double rate = GetRate(PriceMechanismId);
            double price = 0;
            // These five mechanisms ignore weight and fees and take SellPrice as it is.
            if (PriceMechanismId == EnumPriceMechanism.PriceMechanismUnit || PriceMechanismId == EnumPriceMechanism.PriceMechanismTL || PriceMechanismId == EnumPriceMechanism.PriceMechanismIP || PriceMechanismId == EnumPriceMechanism.PriceMechanismYS || PriceMechanismId == EnumPriceMechanism.PriceMechanismLZ)
            {
                price = SellPrice;
            }
            else if (PriceMechanismId == EnumPriceMechanism.ZHPriceMechanism)
            {
                price = GoldWeight * (GoldPrice + Fee) + AddFee;
            }
            else if (FeeType == 2 && AddFeeType == 2)
            {
                price = GoldWeight * GoldPrice + Fee + AddFee;
            }
            else if (FeeType != 2 && AddFeeType == 2)
            {
                price = GoldWeight * (GoldPrice + Fee) + AddFee;
            }
            else if (FeeType == 2 && AddFeeType != 2)
            {
                price = GoldWeight * (GoldPrice + AddFee) + Fee;
            }
            else
            {
                price = GoldWeight * (GoldPrice + Fee + AddFee);
            }
            // Accessories are added before the rate, so the rate also multiplies them. With
            // NoPriceMark the rate is skipped.
            price += AccessoriesPrice;
            if (enumPlusMark != EnumPlusMark.NoPriceMark)
            {
                price *= rate;
            }
            return Math.Round(price, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Reads the Rate and ARate settings through Config on each call. The AU and JTJJ
        /// mechanisms use Rate, and every other id, including an empty one, uses ARate.
        /// </summary>
        static double GetRate(string PriceMechanismId)
        {
            double Rate = 0;
            double ARate = 0;
            Rate = Config.GetValue("Rate").ToDouble();
            ARate = Config.GetValue("ARate").ToDouble();
            if (PriceMechanismId == EnumPriceMechanism.AUPriceMechanism || PriceMechanismId == EnumPriceMechanism.PriceMechanismJTJJ)
            {
                return Rate;
            }
            return ARate;
        }


        /// <summary>
        /// With no add-price settings it returns 0. Category 1 prices by weight: with base 450,
        /// GoldPriceUnitA 30, sale fee 25, weight 4 and accessories 100, MallGoldPrice is 480, the
        /// per-gram price is 505 and the result is 2120. Any other category returns CostPrice times
        /// Rate. The result is rounded to a whole number.
        /// </summary>
        static double GetMallSellPrice(double GoldWeight, double MallSaleFeePrice, double BaseFee, double AccessoryFeePrice, double BaseGoldPrice, double CostPrice, double Rate, ref double MallGoldPrice, ClientAddPriceEntity addPriceEntity)
        {

            double GoldPrice = 0;
            double SaleFeeEveryGram = 0;
            if (addPriceEntity != null)
            {
                if (addPriceEntity.AddPriceCategory == 1)
                {
                    if (addPriceEntity.GoldPriceCategory == 1)
                    {
                        MallGoldPrice = BaseGoldPrice + addPriceEntity.GoldPriceUnitA.ToDouble();
                        // In GoldPriceCategory 1 the mall gold price follows the BaseGoldPrice
                        // argument plus a markup. Otherwise GoldPriceUnitB is a fixed gold price.
                        SaleFeeEveryGram = MallGoldPrice + MallSaleFeePrice; ;
                    }
                    else
                    {
                        MallGoldPrice = addPriceEntity.GoldPriceUnitB.ToDouble();
                        SaleFeeEveryGram = addPriceEntity.GoldPriceUnitB.ToDouble() + MallSaleFeePrice;
                    }
                    GoldPrice = SaleFeeEveryGram * GoldWeight + AccessoryFeePrice;
                }
                else
                {
                    GoldPrice = CostPrice * Rate;
                }
            }
            return Math.Round(GoldPrice, 0, MidpointRounding.AwayFromZero);

        }


        /// <summary>
        /// Picks the first batch whose half-open range [StartSearch, EndSearch) holds the value and
        /// returns its AddPriceValue. For example, 30 matches a batch over 20 to 40, but 40 does
        /// not. An empty list leaves the value as it is.
        /// </summary>
        static private double GetSaleFeePriceOrRate(this double SaleFeePriceOrCostPrice, List<AddPriceBatchModel> clientAddPriceBatches)
        {
            decimal reqSaleFeePriceOrCostPrice = SaleFeePriceOrCostPrice.ToDecimal();
            try
            {
                if (clientAddPriceBatches.IsNotEmptyList())
                {
                    AddPriceBatchModel addPriceBatchModel = clientAddPriceBatches.Where(t => t.StartSearch <= reqSaleFeePriceOrCostPrice && t.EndSearch > reqSaleFeePriceOrCostPrice).FirstOrDefault();
                    if (addPriceBatchModel != null)
                    {
                        SaleFeePriceOrCostPrice = addPriceBatchModel.AddPriceValue.ToDouble();
                    }
                    else
                    {
                        // With no matching range, the first batch's category decides: category 1
                        // adds 50 to the value, category 2 replaces it with 2, and any other
                        // category keeps it.
                        if (clientAddPriceBatches[0].AddPriceCategory == 1)
                        {
                            SaleFeePriceOrCostPrice += 50;
                        }
                        if (clientAddPriceBatches[0].AddPriceCategory == 2)
                        {
                            SaleFeePriceOrCostPrice = 2;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Exceptions are swallowed, so a failure returns the value as it stood when it was
            // thrown.
            return SaleFeePriceOrCostPrice;
        }

        /// <summary>
        /// true 命中批量设置
        /// </summary>
        static private double GetSaleFeePriceOrRate(this double SaleFeePriceOrCostPrice, List<AddPriceBatchModel> clientAddPriceBatches, ref string ProcessFeeName, ref bool IsMatch)
        {
            decimal reqSaleFeePriceOrCostPrice = SaleFeePriceOrCostPrice.ToDecimal();
            try
            {
                if (clientAddPriceBatches.IsNotEmptyList())
                {
                    AddPriceBatchModel addPriceBatchModel = clientAddPriceBatches.Where(t => t.StartSearch <= reqSaleFeePriceOrCostPrice && t.EndSearch > reqSaleFeePriceOrCostPrice).FirstOrDefault();
                    if (addPriceBatchModel != null)
                    {
                        // IsMatch is only ever set to true here and never reset, so the caller
                        // must start it at false.
                        IsMatch = true;
                        SaleFeePriceOrCostPrice = addPriceBatchModel.AddPriceValue.ToDouble();
                    }
                }
            }
            catch (Exception)
            {
            }
            return SaleFeePriceOrCostPrice.ToDouble(2);
        }



        /// <summary>
        /// Like the overload above, but the gold base comes from addPriceEntity.BaseGoldPrice, and
        /// accessories are multiplied and returned through MallAccessoryFeePrice. Category 2 uses
        /// CostPrice times Rate. Category 3 splits on GroupGoldWeight: up to and including it, cost
        /// times Rate; above it, the category 1 weight pricing. Other categories return 0.
        /// </summary>
        static double GetMallSellPrice(double GoldWeight, double MallSaleFeePrice, double AccessoryFeePrice, double BaseGoldPrice, double CostPrice, double Rate, ref double MallGoldPrice, ref double MallAccessoryFeePrice, ClientAddPriceModel addPriceEntity)
        {

            double GoldPrice = 0;
            double SaleFeeEveryGram = 0;
            // An AccessoryAddPrice below 1, or no settings at all, falls back to a multiplier of
            // 2. For example, 60 of accessories with AccessoryAddPrice 0.5 becomes 120.
            double RateAccessory = addPriceEntity == null || addPriceEntity.AccessoryAddPrice.ToDouble() < 1 ? 2 : addPriceEntity.AccessoryAddPrice.ToDouble();
            if (addPriceEntity != null)
            {
                if (addPriceEntity.AddPriceCategory == 1)
                {
                    if (addPriceEntity.GoldPriceCategory == 1)
                    {
                        MallGoldPrice = addPriceEntity.BaseGoldPrice.ToDouble() + addPriceEntity.GoldPriceUnitA.ToDouble();
                        SaleFeeEveryGram = MallGoldPrice + MallSaleFeePrice; ;
                    }
                    else
                    {
                        MallGoldPrice = addPriceEntity.GoldPriceUnitB.ToDouble();
                        SaleFeeEveryGram = addPriceEntity.GoldPriceUnitB.ToDouble() + MallSaleFeePrice;
                    }
                    MallAccessoryFeePrice = (AccessoryFeePrice * RateAccessory).ToDouble(2);
                    GoldPrice = SaleFeeEveryGram * GoldWeight + MallAccessoryFeePrice;
                }
                else if (addPriceEntity.AddPriceCategory == 2)
                {
                    GoldPrice = CostPrice * Rate;
                }
                else if (addPriceEntity.AddPriceCategory == 3)
                {
                    // A weight exactly equal to GroupGoldWeight is priced from cost, not by
                    // weight.
                    if (GoldWeight <= addPriceEntity.GroupGoldWeight)
                    {
                        if (Extensions.IsNotEmpty(CostPrice))
                        {
                            GoldPrice = CostPrice * Rate;
                        }
                    }
                    else if (GoldWeight > addPriceEntity.GroupGoldWeight)
                    {
                        if (addPriceEntity.GoldPriceCategory == 1)
                        {
                            MallGoldPrice = addPriceEntity.BaseGoldPrice.ToDouble() + addPriceEntity.GoldPriceUnitA.ToDouble();
                            SaleFeeEveryGram = MallGoldPrice + MallSaleFeePrice; ;
                        }
                        else
                        {
                            MallGoldPrice = addPriceEntity.GoldPriceUnitB.ToDouble();
                            SaleFeeEveryGram = addPriceEntity.GoldPriceUnitB.ToDouble() + MallSaleFeePrice;
                        }
                        MallAccessoryFeePrice = (AccessoryFeePrice * RateAccessory).ToDouble(2);
                        GoldPrice = SaleFeeEveryGram * GoldWeight + MallAccessoryFeePrice;
                    }
                }
            }
            // Rounded to a whole number, half away from zero.
            return Math.Round(GoldPrice, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns only the marked-up accessory fee: category 1 always, and category 3 only above
        /// GroupGoldWeight. Every other case returns 0.
        /// </summary>
        static public double GetMallAccessoryFeePrice(double GoldWeight, double AccessoryFeePrice, ClientAddPriceModel addPriceEntity)
        {
            // Here any AccessoryAddPrice of 1 or less, or no settings at all, gives a multiplier
            // of 1, so the fee is passed through unchanged.
            double RateAccessory = addPriceEntity == null || addPriceEntity.AccessoryAddPrice.ToDouble() <= 1 ? 1 : addPriceEntity.AccessoryAddPrice.ToDouble();
            double MallAccessoryFeePrice = 0;
            if (addPriceEntity != null)
            {
                if (addPriceEntity.AddPriceCategory == 1)
                {

                    MallAccessoryFeePrice = (AccessoryFeePrice * RateAccessory).ToDouble(2);
                }
                else if (addPriceEntity.AddPriceCategory == 3)
                {
                    if (GoldWeight > addPriceEntity.GroupGoldWeight)
                    {
                        MallAccessoryFeePrice = (AccessoryFeePrice * RateAccessory).ToDouble(2);
                    }
                }
            }
            return MallAccessoryFeePrice;

        }
        /// <summary>
        /// 按金料名称获取基础金价
        /// </summary>
        static public double GetBasePrice(this IEnumerable<ResGetGoldPrice> winGoldPriceList, string GoldName)
        {
            // Uses the first entry whose GoldName matches exactly, including case. When there is
            // no match, the price is 1000.
            return winGoldPriceList.Where(t => t.GoldName == GoldName).FirstOrDefault()?.Price ?? 1000;
        }


        /// <summary>
        /// 获取报价加成ID
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <param name="GoldTypeId"></param>
        /// <param name="CategoryItemId"></param>
        /// <returns></returns>
        static public string GetClientAddPriceId(string PriceMechanismId, string GoldTypeId = "", string CategoryItemId = "")
        {
            // Returns an empty string when no mechanism id is given or when filters match nothing.
            // It can also return null, when a GoldTypeId or CategoryItemId filter finds no row.
            string PriceAddId = "";
            List<ProductPriceRelationEntity> PriceRelationEntities = GoldNameHeper.GetPriceRelationList();
            if (PriceMechanismId.IsNotEmpty())
            {
                // The id is upper-cased before the compare, so stored mechanism ids must be
                // upper-case to match.
                var priceRelationEntities = PriceRelationEntities.Where(t => t.PriceMechanismId == PriceMechanismId.ToUpper());
                // For JTJJ without a category item, rows whose GoldTypeId is the TZJT category
                // item are left out.
                if (EnumPriceMechanism.PriceMechanismJTJJ == PriceMechanismId.ToUpper() && CategoryItemId.IsEmpty())
                {
                    priceRelationEntities = PriceRelationEntities.Where(t => t.PriceMechanismId == PriceMechanismId.ToUpper() && t.GoldTypeId != EnumCategoryItemId.CategoryItemIdTZJT);
                }
                if (priceRelationEntities == null)
                {
                    return PriceAddId;
                }

                // A single matching row wins outright, whatever gold type or category item was
                // passed.
                if (priceRelationEntities.Count() == 1)
                {
                    PriceAddId = priceRelationEntities.FirstOrDefault()?.PriceAddId;
                    return PriceAddId;
                }

                if (GoldTypeId.IsNotEmpty())
                {
                    PriceAddId = priceRelationEntities.FirstOrDefault(t => t.GoldTypeId == GoldTypeId.ToUpper())?.PriceAddId;
                }
                if (CategoryItemId.IsNotEmpty())
                {
                    // CategoryItemId is compared against the GoldTypeId column too. When both ids
                    // are given, this result replaces the gold-type one, even with null.
                    PriceAddId = priceRelationEntities.FirstOrDefault(t => t.GoldTypeId == CategoryItemId.ToUpper())?.PriceAddId;
                }
            }
            return PriceAddId;
        }



    }
}
