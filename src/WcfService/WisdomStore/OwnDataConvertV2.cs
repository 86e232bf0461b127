/*
 * Turns cart rows from the Win service into PLUS cart rows and checks each one against product and
 * stock lists. It also builds the Win order request from PLUS cart rows and converts a fetched Win
 * order back into a PLUS order entry. Both cart overloads add exactly one output row per input
 * item, in input order, and a failed check becomes an Error on that row rather than dropping it.
 * The two order methods share the Four9ToThree9Mark flag through the "[Four9ToThree9Mark]" marker.
 * GetReqAddWinOrder writes that marker into GoldTag, and GetResOrderEntry reads it back to rewrite
 * "足金999.9" text to "足金999".
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using zbs_Client_References.IZhaoJinCommonServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// 转换类 查询数据 不能变动数据内容
        /// </summary>
        public static List<ResPlusCartList> ResToCartList(List<ResWinCartList> ResWinCartList, List<ResProductList> productLists, List<ResProductStockList> productStockLists, int Device, List<ShopSearchSetting> shopSearchSettings, ClientCustomerMainEntity customer, List<SearchProductMainModel> searchProducts = null,SearchExpendModel expendModel=null)
        {
            var ResPlusCartLists = new List<ResPlusCartList>();
            ResPlusCartList ResPlusCartList = new ResPlusCartList();
            foreach (var item in ResWinCartList)
            {
                // A fresh instance per item keeps rows from sharing one object, because Mapper
                // fills the target through ref and the list keeps references.
                ResPlusCartList = new ResPlusCartList();
                item.Mapper<ResPlusCartList, ResWinCartList>(ref ResPlusCartList);
                // Search-product tags are a first guess; the product-based tags set further down
                // replace them only when that tag list comes out non-empty.
                if (searchProducts.IsNotEmptyList())
                {
                    var searchProduct = searchProducts.FirstOrDefault(t => t.ProductId == item.GoodsId);
                    if (searchProduct != null)
                    {
                        ResPlusCartList.Tags = TjCommon.GetTagNames(searchProduct.TagsStr);
                    }
                }
                // This copy of the Win error is provisional: the failure branch below replaces it
                // with a newly mapped Error, and the success paths keep it as is.
                ResPlusCartList.Error = item.Error == null ? null : new Error{Code = item.Error.Code,Msg = item.Error.Msg};
                // Product lookup is by GoodsId; a null productLists gives a null product, which
                // the branches below treat as a missing product.
                var product = productLists!=null? productLists.FirstOrDefault(t => t.ProductId == item.GoodsId):null;
                // An item whose Error is null also takes this failure branch, because null != 0
                // evaluates true; only an explicit Code of 0 counts as success.
                if (item?.Error?.Code != 0)
                {
                    Error Error = new Error();
                    // When the item has an error, Code is set to 1 on that same object, so the
                    // item passed in carries Code 1 afterwards.
                    var winError = item?.Error ?? new WinError();
                    winError.Code = 1;
                    winError.Mapper<Error, WinError>(ref Error);
                    if (product == null)
                    {
                        // A missing product gets ErrorLevel 4001; a found product keeps the mapped
                        // level but still gets tags so the failed row can be displayed.
                        Error.ErrorLevel = 4001;
                    }
                    else
                    {
                        if (expendModel != null && expendModel.Four9ToThree9Mark)
                        {
                            if (product.Four9ToThree9Mark == 1)
                            {
                                // This rewrites TagsStr on the shared product object, so later
                                // cart items with the same GoodsId see the rewritten text;
                                // repeating Replace changes nothing more. Example: "999.9,hot"
                                // becomes "999,hot".
                                product.TagsStr = product.TagsStr?.Replace("999.9,", "999,");
                            }
                        }
                        List<string> Taglist = new List<string>();
                        // Taglist is filled from the price mechanism, category item and tag
                        // string; an empty result leaves whatever Tags were already on the row.
                        ConvertMethod.ConvTagStrList(ref Taglist, product.PriceMechanismId, product.CategoryItemId, product.TagsStr, "");
                        List<NormalTag> Tags = new List<NormalTag>();
                        if (Taglist.IsNotEmptyList())
                        {
                            TjCommon.GetTagNames(Taglist.ToList(), Tags);
                            ResPlusCartList.Tags = Tags;
                        }
                    }
                    ResPlusCartList.Error = Error;
                    ResPlusCartLists.Add(ResPlusCartList);
                    continue;
                }
                else
                {
                    // A successful Win row still fails when its product is absent, with message
                    // "this style number is no longer valid, please choose again".
                    if (product.IsNotEmpty())
                    {
                        if (expendModel != null && expendModel.Four9ToThree9Mark)
                        {
                            if (product.Four9ToThree9Mark == 1)
                            {
                                product.TagsStr = product.TagsStr?.Replace("999.9,", "999,");
                            }
                        }
                        List<string> Taglist = new List<string>();
                        ConvertMethod.ConvTagStrList(ref Taglist, product.PriceMechanismId, product.CategoryItemId, product.TagsStr, "");
                        List<NormalTag> Tags = new List<NormalTag>();
                        if (Taglist.IsNotEmptyList())
                        {
                            TjCommon.GetTagNames(Taglist.ToList(), Tags);
                            ResPlusCartList.Tags = Tags;
                        }
                    }
                    else
                    {
                        Error Error = new Error();
                        Error.Code = 1;
                        Error.ErrorLevel =4001;
                        Error.Msg = $"此商品款号（{item.GoodsNo}）已失效，请重新选择";
                        Error.CartId = item.CartId;
                        ResPlusCartList.Error = Error;
                        ResPlusCartLists.Add(ResPlusCartList);
                        continue;
                    }
                }
                // Stock is matched by barcode, not GoodsId. A null productStockLists also yields
                // null here and reports the item as sold with ErrorLevel 4002.
                var productStock = productStockLists?.Find(t => t.Barcode == item.Barcode);
                if (productStock == null)
                {
                    Error Error = new Error();
                    Error.Code = 1;
                    Error.ErrorLevel = 4002;
                    Error.Msg = $"此条码号【{item.Barcode}】商品已销售，请重新选择";
                    Error.Barcode = item.Barcode;
                    Error.CartId = item.CartId;
                    ResPlusCartList.Error = Error;
                    ResPlusCartLists.Add(ResPlusCartList);
                    continue;
                }
                else if (productStock.CostPrice >= productStock.SellPrice)
                {
                    Error Error = new Error();
                    Error.Code = 1;
                    Error.ErrorLevel = 4001;
                    Error.Msg = $"此条码号【{item.Barcode}】产品维护中，请选择其他商品！";
                    Error.Barcode = item.Barcode;
                    Error.CartId = item.CartId;
                    ResPlusCartList.Error = Error;
                    ResPlusCartLists.Add(ResPlusCartList);
                    continue;
                }
                else
                {
                    // Price and weight fields from the stock record override the values mapped
                    // from the cart item, so the row shows current stock pricing.
                    ResPlusCartList.Title = productStock?.Title;
                    ResPlusCartList.GoldWeight = productStock.GoldWeight;
                    ResPlusCartList.Parameters = productStock.GoodsParameters;
                    ResPlusCartList.GoldPrice = productStock.GoldPrice;
                    ResPlusCartList.CostPrice = productStock.CostPrice;
                    ResPlusCartList.SellPrice = productStock.SellPrice;
                    ResPlusCartList.SaleOtherFeePrice = productStock.SaleOtherFeePrice;
                    ResPlusCartList.AccessoryFeePrice = productStock.AccessoryFeePrice;
                    ResPlusCartList.MainStoneMark = productStock.MainStoneMark;
                    ResPlusCartList.Four9ToThree9Mark = productStock.Four9ToThree9Mark;
                    ResPlusCartLists.Add(ResPlusCartList);
                }
            }
            return ResPlusCartLists;
        }

        public static List<ResPlusCartList> ResToCartList(List<ResWinCartList> ResWinCartList, List<ResProductList> productLists, List<ResProductStockList> productStockLists, List<ResInlayProductStock> inlayProductStocks= null, int Device = 6,  List<ShopSearchSetting> shopSearchSettings = null, ClientCustomerMainEntity customer = null, ResGetWinAccountPLUSInfo plus = null)
        {
            var ResPlusCartLists = new List<ResPlusCartList>();
            ResPlusCartList ResPlusCartList = new ResPlusCartList();
            foreach (var item in ResWinCartList)
            {
                // Unlike the other overload, this one maps nothing from a failed item, so the row
                // carries only the Error and no cart fields.
                if (item?.Error?.Code != 0)
                {
                    ResPlusCartList = new ResPlusCartList();
                    Error Error = new Error();
                    var winError = item?.Error ?? new WinError();
                    winError.Code = 1;
                    winError.Mapper<Error, WinError>(ref Error);
                    ResPlusCartList.Error = Error;
                    ResPlusCartLists.Add(ResPlusCartList);
                    continue;
                }
                else
                {
                    ResPlusCartList = new ResPlusCartList();
                    item.Mapper<ResPlusCartList, ResWinCartList>(ref ResPlusCartList);
                }
                // Regular stock is tried first; inlay stock is consulted only when no regular
                // record has this barcode.
                var productStock = productStockLists?.Find(t => t.Barcode == item.Barcode);
                var productStockInlay = new ResInlayProductStock();
                if (productStock == null)
                {
                     productStockInlay = inlayProductStocks?.Find(t => t.Barcode == item.Barcode);
                    // A barcode missing from both lists is reported as sold; here no ErrorLevel is
                    // set.
                    if (productStockInlay == null)
                    {
                        Error Error = new Error();
                        Error.Code = 1;
                        Error.Msg = $"此条码号【{item.Barcode}】商品已销售，请重新选择";
                        Error.Barcode = item.Barcode;
                        Error.CartId = item.CartId;
                        ResPlusCartList.Error = Error;
                        ResPlusCartLists.Add(ResPlusCartList);
                        continue;
                    }
                }
                else if (productStock.CostPrice >= productStock.SellPrice)
                {
                    Error Error = new Error();
                    Error.Code = 1;
                    Error.Msg = $"此条码号【{item.Barcode}】产品维护中，请选择其他商品！";
                    Error.Barcode = item.Barcode;
                    Error.CartId = item.CartId;
                    ResPlusCartList.Error = Error;
                    ResPlusCartLists.Add(ResPlusCartList);
                    continue;
                }
                else
                {
                    // This branch ends with continue, so the inlay block below is reached only
                    // when the regular lookup failed and an inlay record matched.
                    ResPlusCartList.Title = productStock?.Title;

                    ResPlusCartList.GoldWeight = productStock.GoldWeight;
                    ResPlusCartList.Parameters = productStock.GoodsParameters;
                    ResPlusCartList.GoldPrice = productStock.GoldPrice;
                    ResPlusCartList.CostPrice = productStock.CostPrice;
                    ResPlusCartList.SellPrice = productStock.SellPrice;
                    ResPlusCartList.SaleOtherFeePrice = productStock.SaleOtherFeePrice;
                    ResPlusCartList.MainStoneMark = productStock.MainStoneMark;
                    ResPlusCartLists.Add(ResPlusCartList);
                    continue;
                }

                if (productStockInlay != null)
                {
                    // The inlay check compares the cart item's own CostPrice (from the mapping
                    // above) with the inlay sell price, because the inlay record supplies no cost
                    // here.
                    if (item.CostPrice >= productStockInlay.SellPrice)
                    {
                           Error Error = new Error();
                        Error.Code = 1;
                        Error.Msg = $"此条码号【{item.Barcode}】产品维护中，请选择其他商品！";
                        Error.Barcode = item.Barcode;
                        Error.CartId = item.CartId;
                        ResPlusCartList.Error = Error;
                        ResPlusCartLists.Add(ResPlusCartList);
                    }
                    else
                    {

                        ResPlusCartList.Title = productStockInlay?.Title;
                        ResPlusCartList.GoldWeight = productStockInlay.GoldWeight;
                        ResPlusCartList.Parameters = productStockInlay.GoodsParameters;
                        ResPlusCartList.SellPrice = productStockInlay.SellPrice;
                        // Inlay rows are always marked as having a main stone; GoldPrice,
                        // CostPrice and other fees stay as mapped from the cart item.
                        ResPlusCartList.MainStoneMark = 1;
                        ResPlusCartLists.Add(ResPlusCartList);
                    }
                }
                   
            }
            return ResPlusCartLists;
        }

        /// <summary>
        /// 转换类 查询数据 不能变动数据内容
        /// </summary>
        public static ReqAddWinOrder GetReqAddWinOrder(List<ResPlusCartList> ResWinCartList, ref ReqAddWinOrder reqAddWinOrder, RequestHead<ClientEntity> client = null)
        {
            // This remote call runs once per invocation and reads the customer's role flag for the
            // Four9ToThree9Mark channel.
            var gold= new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" });
            var Four9ToThree9Mark = gold.Data.ToBool();
            // isAdd makes the marker get written at most once, even when several rows carry the
            // flag.
            var isAdd = false;      
            var WinCartNews = new List<WinCartNew>();
            var CartIds = new List<string>();
            foreach (var item in ResWinCartList)
            {
                var WinCartNew = new WinCartNew();
                item.Mapper<WinCartNew, ResPlusCartList>(ref WinCartNew);
                // ProductId is filled from GoodsId separately, since the Win cart shape names the
                // field differently.
                WinCartNew.ProductId = item.GoodsId;
                WinCartNews.Add(WinCartNew);
                CartIds.Add(item.CartId);
                // The marker needs both the customer flag and at least one row with
                // Four9ToThree9Mark == 1. An existing GoldTag on the request is otherwise left
                // untouched.
                if (Four9ToThree9Mark && isAdd==false)
                {
                    if (item.Four9ToThree9Mark == 1)
                    {
                        reqAddWinOrder.GoldTag = "[Four9ToThree9Mark]";
                        isAdd = true;
                    }
                }
            }
            // Results go into the ref request, which is also returned, so the caller's object and
            // the return value are the same instance.
            reqAddWinOrder.CartList = WinCartNews.ToArray();
            reqAddWinOrder.CartIds = CartIds.ToArray();
            return reqAddWinOrder;
        }
        /// <summary>
        /// 转换类 查询数据 不能变动数据内容
        /// </summary>
        public static ResPlusOrderEntry GetResOrderEntry(ResWinGetPlusOrderEntry winGetPlusOrderEntry, List<ClientAddPriceModel> ClientAddPriceList = null, List<SearchProductMainModel> searchProducts = null, RequestHead<ClientEntity> client = null)
        {
            var PriceUtil = new PriceMechanismUtil();
            var orderEntity = new ResPlusOrderEntry();
            winGetPlusOrderEntry.Mapper<ResPlusOrderEntry, ResWinGetPlusOrderEntry>(ref orderEntity);

            var Accept = new OutAccept();
            winGetPlusOrderEntry.Accept.Mapper<OutAccept, WinOutAccept>(ref Accept);
            orderEntity.Accept = Accept;
            var Certificate = new OutCertificate();
            winGetPlusOrderEntry.Certificate.Mapper<OutCertificate, WinOutCertificate>(ref Certificate);
            orderEntity.Certificate = Certificate;

            // This reads back the marker that GetReqAddWinOrder writes; a null GoldTag counts as
            // false.
            var Four9ToThree9Mark = winGetPlusOrderEntry.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;
            // IsGold turns false once any entry is found to have no gold-weight pricing, and then
            // the order's TotalGoldWeight is zeroed at the end.
            var IsGold = true;
            var PlusOrderEntryList = new List<PlusOrderEntry>();
            var PlusOrderEntry = new PlusOrderEntry();
            double jtNum = 0;
            var dataCenterV2 = new DataCenterV2();
            // Without client data the mechanism list is empty. Every priced entry then ends with a
            // null mechanism and keeps its gold weight.
            var AllPriceMechanisms = client?.Data == null ? new List<AllPriceMechanismList>() : dataCenterV2.GetAllPriceMechanismList(client.Data.CustomerId);
            int groupGoldWeightSHopCount = 0;

            foreach (var entity in winGetPlusOrderEntry.OrderEntry)
            {
                // BuyCategoryId is read from the entry's PartGoodsJson and is used as the
                // price-add id for matching mechanisms.
                string priceAddId = entity.PartGoodsJson.ToObject<dynamic>()?.BuyCategoryId;
                var PriceMechanismEntity = new AllPriceMechanismList();
                if (priceAddId.IsEmpty())
                {
                    // GoldWeight is zeroed on the source entry before the mapping below, so the
                    // PLUS entry and the JT sum both see 0.
                    entity.GoldWeight = 0;
                    IsGold = false;
                }
                else
                {
                    // The comparison ignores case through ToUpper. Exactly one match is used
                    // directly; with zero or several matches, GoldTypeId narrows the choice, and
                    // zero matches give null.
                    if (AllPriceMechanisms.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).ToList().Count() == 1)
                    {
                        PriceMechanismEntity = AllPriceMechanisms.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).FirstOrDefault();
                    }
                    else
                    {
                        PriceMechanismEntity = AllPriceMechanisms.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper() && n.GoldTypeId == entity.GoldTypeId).FirstOrDefault();
                    }
                    if (PriceMechanismEntity != null)
                    {
                        // A mechanism with GoldWeightShopMark 0 also zeroes the entry's weight and
                        // clears IsGold.
                        if (PriceMechanismEntity.GoldWeightShopMark == 0)
                        {
                            entity.GoldWeight = 0;
                            IsGold = false;
                        }
                    }
                }

                entity.Mapper<PlusOrderEntry, WinOutOrderEntry>(ref PlusOrderEntry);
                if (searchProducts.IsNotEmptyList())
                {
                    var searchProduct = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);
                    if (searchProduct != null)
                    {
                        if (Four9ToThree9Mark)
                        {
                            if (searchProduct.Four9ToThree9Mark == 1)
                            {
                                // Title and Parameters are rewritten only when the order carries
                                // the marker and the product has the flag; tags get the same
                                // "999.9," to "999," change.
                                PlusOrderEntry.Title = PlusOrderEntry.Title.Replace("足金999.9", "足金999");
                                PlusOrderEntry.Parameters = PlusOrderEntry.Parameters.Replace("足金999.9", "足金999");
                                PlusOrderEntry.Tags = TjCommon.GetTagNames(searchProduct.TagsStr?.Replace("999.9,", "999,"));
                            }
                            else
                            {
                                PlusOrderEntry.Tags = TjCommon.GetTagNames(searchProduct.TagsStr);
                            }
                        }
                        else
                        {
                            PlusOrderEntry.Tags = TjCommon.GetTagNames(searchProduct.TagsStr);
                        }
                        if (searchProduct.CategoryId == EnumCategoryId.GoldTypeIdJT)
                        {
                            // Only entries whose product category is GoodsTypeIdJT add to jtNum,
                            // and they add the possibly zeroed GoldWeight.
                            jtNum += entity.GoldWeight.ToDouble(3);
                        }
                        if (PriceMechanismEntity != null)
                        {
                            // An entry counts when its mechanism uses mode 2, or mode 3 with a
                            // group gold weight below the product's minimum. Example:
                            // GroupGoldWeight 5 and MinGoldWeight 8 counts; 10 and 8 does not.
                            if (PriceMechanismEntity.PriceAddMode == 2 || (PriceMechanismEntity.PriceAddMode == 3 && PriceMechanismEntity.GroupGoldWeight.ToDouble() < searchProduct.MinGoldWeight))
                            {
                                groupGoldWeightSHopCount++;
                            }
                        }
                    }
                }
                // Entries without a matching search product get an empty tag list instead of null.
                if (PlusOrderEntry.Tags == null)
                    PlusOrderEntry.Tags = new List<NormalTag>();
                PlusOrderEntryList.Add(PlusOrderEntry);
                // A new instance is needed because Mapper writes into PlusOrderEntry through ref;
                // reusing it would make every list element the same object.
                PlusOrderEntry = new PlusOrderEntry();
            }
            // GoldPrice is cleared only when every entry was counted above. An order with no
            // entries also matches, since 0 equals a length of 0.
            if (groupGoldWeightSHopCount == winGetPlusOrderEntry.OrderEntry.Length)
            {
                orderEntity.GoldPrice = 0;
            }
            else
            {
                orderEntity.GoldPrice = orderEntity.PLUSGoldPrice;
            }
  
            // The accumulated JT gold weight is handed to the order entity's countdown
            // calculation.
            orderEntity.GetOrderCountdown(jtNum);
            jtNum = 0;
            orderEntity.OrderEntry = PlusOrderEntryList;
            if (!IsGold)
            {
                orderEntity.TotalGoldWeight = 0;
            }
            return orderEntity;
        }
    }
}
