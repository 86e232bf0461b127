/*
 * Turns order data from the order service into the response models the store front shows: one
 * method builds a list of orders and the other builds a single detailed order. Both walk each
 * order line and look up the customer's price mechanism by the BuyCategoryId held in the line's
 * PartGoodsJson. A line's gold weight is set to zero when it has no such id or its mechanism has
 * GoldWeightShopMark 0, and this change is made on the input entity itself. Each line is then
 * mapped to a PlusOrderEntry and given tags from searchProducts, and weights of GoldTypeIdJT
 * category lines are summed. If every line has a fixed-price style mechanism, the order's
 * GoldPrice is set to zero. Finally the OwnDataConvert countdown helpers receive the order and the
 * summed weight.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单data参数转化 2024-03-28 V2
    /// </summary>
    public static partial class OwnDataConvertV2
    {
        #region 计算商城订单列表  
        /// <summary>
        /// 计算商城订单列表  2024-02-26
        /// </summary>
        /// <param name="orderLists"></param>  
        /// <returns></returns>
        public static List<ResPlusOrderList> GetResOrderList2(List<ResWinGetPlusOrderList> orderLists, List<ClientAddPriceModel> ClientAddPriceList, List<ResClerkConsumerModel> clerkConsumerModels = null, RequestHead<ClientEntity> Client = null, List<SearchProductMainModel> searchProducts = null, IEnumerable<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientOrderTocEntity> clientOrderTocs = null)
        {
            int AppId = StoreCommon.GetCurrAppId(Client);//AppId 1.线下 2.小程序
            var priceUtil = new PriceMechanismUtil(null);

            List<ResPlusOrderList> resOrderLists = new List<ResPlusOrderList>();
            ResPlusOrderList resOrderList = new ResPlusOrderList();
            List<PlusOrderEntry> PlusOrderEntry = new List<PlusOrderEntry>();
            PlusOrderEntry plusOrderEntryw = new PlusOrderEntry();

            // Fetched once per call; the same flag is passed as WxPayMark to every order's
            // countdown.
            var checkMark = new ZJCommonInfo(Client).GetCustomerRoleMark(new ReqCustomerRole()
            {
                ChannelId = "WxPayMark",
            }).Data.ToBool();

            var GoldTypeIdJTWeight = 0.00;

            // With no client data the list is empty, so every lookup below gives a null
            // buysumPrice: no weight is zeroed by the mechanism and no line counts toward
            // zeroCount.
            var priceList = Client?.Data == null ? new List<AllPriceMechanismList>() : new DataCenterV2().GetAllPriceMechanismList(Client.Data.CustomerId);

            foreach (var item in orderLists)
            {
                // Each order needs a fresh instance because Mapper fills it through ref and it is
                // then added to the result list.
                resOrderList = new ResPlusOrderList();
                item.Mapper(ref resOrderList);

                if (Extensions.IsNotEmptyList(clerkConsumerModels))
                {
                    // Takes the first clerk consumer with a matching OrderId; orders without one
                    // keep whatever Mapper set.
                    var clerkConsumerModel = clerkConsumerModels.Where(t => t.OrderId == item.OrderId).FirstOrDefault();
                    if (Extensions.IsNotEmpty(clerkConsumerModel))
                    {
                        resOrderList.ClerkConsumerModel = clerkConsumerModel;
                    }
                }
                if (Extensions.IsNotEmptyList(clientOrderTocs))
                {
                    var clientOrderToc = clientOrderTocs.Where(t => t.OrderId == item.OrderId).FirstOrDefault();
                    if (Extensions.IsNotEmpty(clientOrderToc))
                    {
                        resOrderList.ExpressState = clientOrderToc.ExpressState.ToInt();
                    }
                }


                PlusOrderEntry = new List<PlusOrderEntry>();
                // A null GoldTag counts as not marked.
                var GoldTag4to3Mark = item.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;
                // Reset for each order; counts lines whose mechanism makes the gold price
                // irrelevant.
                var zeroCount = 0;
                foreach (var entity in item.OrderEntry)
                {
                    // When the id is null or empty, buysumPrice stays the freshly created object
                    // rather than null, so the zeroCount test below runs on its default field
                    // values.
                    string priceAddId = entity.PartGoodsJson.ToObject<dynamic>()?.BuyCategoryId;
                    AllPriceMechanismList buysumPrice = new AllPriceMechanismList();
                    if (priceAddId.IsEmpty())
                    {
                        entity.GoldWeight = (0).ToString();
                    }
                    else
                    {
                        // If exactly one row has this id (compared case-insensitively), it is used
                        // whatever its gold type. With zero or several rows the match is narrowed
                        // by GoldTypeId, and no match gives null.
                        if (priceList.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).Count() == 1)
                        {
                            buysumPrice = priceList.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).FirstOrDefault();
                        }
                        else
                        {
                            buysumPrice = priceList.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper() && n.GoldTypeId == entity.GoldTypeId).FirstOrDefault();
                        }
                        // Zeroing happens before mapping, so the zero reaches both the output
                        // entry and the GoldTypeIdJT weight sum.
                        if (buysumPrice != null && buysumPrice.GoldWeightShopMark == 0)
                        {
                            entity.GoldWeight = (0).ToString();
                        }
                    }


                    // plusOrderEntryw is reused as the Mapper target and replaced after each Add,
                    // so each added entry is a separate object.
                    entity.Mapper(ref plusOrderEntryw);
                    if (Extensions.IsNotEmptyList(searchProducts))
                    {
                        var searchProduct = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);
                        if (searchProduct != null)
                        {
                            // In the list method, tags and the purity rewrite apply only for AppId
                            // 2 with a client present. Other callers get tags only from Mapper, or
                            // an empty list.
                            if (Client.IsNotEmpty() && AppId == 2)
                            {
                                if(GoldTag4to3Mark && searchProduct.Four9ToThree9Mark == 1)
                                {
                                    // Only the text 足金999.9 is rewritten. For tags, only 999.9
                                    // followed by a comma is rewritten, so a last tag without a
                                    // trailing comma keeps 999.9.
                                    plusOrderEntryw.Title = plusOrderEntryw.Title.Replace("足金999.9", "足金999");
                                    plusOrderEntryw.Parameters = plusOrderEntryw.Parameters.Replace("足金999.9", "足金999");
                                    plusOrderEntryw.Tags = TjCommon.GetTagNames(searchProduct.TagsStr?.Replace("999.9,", "999,"));
                                }
                                else
                                {
                                    plusOrderEntryw.Tags = TjCommon.GetTagNames(searchProduct.TagsStr);
                                }
                                
                            }
                            // Uses the weight after any zeroing above, so zeroed lines add
                            // nothing.
                            if (searchProduct.CategoryId == EnumCategoryId.GoldTypeIdJT)
                            {
                                GoldTypeIdJTWeight = GoldTypeIdJTWeight + entity.GoldWeight.ToDouble();
                            }
                            // Mode 2 always counts. Mode 3 counts when the group weight is under
                            // the product minimum: for example GroupGoldWeight "5" against
                            // MinGoldWeight 10 counts. Lines with no matching product never count.
                            if (buysumPrice != null && (buysumPrice.PriceAddMode == 2 || (buysumPrice.PriceAddMode == 3 && buysumPrice.GroupGoldWeight.ToDouble() < searchProduct.MinGoldWeight)))
                                zeroCount++;//只做一口价后补就行

                        }

                    }

                    // Keeps Tags non-null in the output even when no product matched.
                    if (plusOrderEntryw.Tags == null)
                    {
                        plusOrderEntryw.Tags = new List<NormalTag>();
                    }

                    PlusOrderEntry.Add(plusOrderEntryw);
                    plusOrderEntryw = new PlusOrderEntry();
                }

                // For example, with 3 lines all counted, GoldPrice becomes 0.00. An order with no
                // lines also matches (0 == 0) and is zeroed.
                if (zeroCount == item.OrderEntry.Length)
                {
                    resOrderList.GoldPrice = 0.00;
                }
                
                resOrderList.OrderEntry = PlusOrderEntry;
                // Runs after OrderEntry is assigned and receives this order's GoldTypeIdJT weight
                // total.
                OwnDataConvert.GetOrderListCountdown(resOrderList, GoldTypeIdJTWeight, new SearchExpendModel()
                {
                    WxPayMark = checkMark,
                });
                // The total is declared outside the order loop, so it must be reset here or it
                // would carry into the next order.
                GoldTypeIdJTWeight = 0.00;

                resOrderLists.Add(resOrderList);
            }
            return resOrderLists;
        }

        #endregion


        #region 计算商城订单

        /// <summary>
        /// 计算商城订单  2024-02-26
        /// </summary>
        /// <param name="winGetPlusOrderEntry"></param>  
        /// <returns></returns>
        public static ResPlusOrderEntry GetResOrderEntry2(ResWinGetPlusOrderEntry winGetPlusOrderEntry, List<ClientAddPriceModel> ClientAddPriceList, List<SearchProductMainModel> searchProducts = null, RequestHead<ClientEntity> Client = null)
        {

            ResPlusOrderEntry resOrderEntry = new ResPlusOrderEntry();
            List<PlusOrderEntry> PlusOrderEntry = new List<PlusOrderEntry>();

            // Mapper fills the top-level fields; Accept and Certificate are mapped next into their
            // own output types.
            winGetPlusOrderEntry.Mapper(ref resOrderEntry);

            OutAccept acceptModel = new OutAccept();
            winGetPlusOrderEntry.Accept.Mapper(ref acceptModel);
            resOrderEntry.Accept = acceptModel;

            OutCertificate certificateModel = new OutCertificate();
            winGetPlusOrderEntry.Certificate.Mapper(ref certificateModel);
            resOrderEntry.Certificate = certificateModel;

            // Same marker test as in the list method; a null GoldTag gives false.
            var GoldTag4to3Mark = winGetPlusOrderEntry.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;

            var plusOrderEntryw = new PlusOrderEntry();
            var GoldTypeIdJTWeight = 0.00;

            // Without client data no mechanism is found, so weights are zeroed only for lines
            // lacking a BuyCategoryId.
            var priceList = Client?.Data == null ? new List<AllPriceMechanismList>() : new DataCenterV2().GetAllPriceMechanismList(Client.Data.CustomerId);
            var zeroCount = 0;
            foreach (var entity in winGetPlusOrderEntry.OrderEntry)
            {
                string priceAddId = entity.PartGoodsJson.ToObject<dynamic>()?.BuyCategoryId;
                AllPriceMechanismList buysumPrice = new AllPriceMechanismList();
                if (priceAddId.IsEmpty())
                {
                    // Here GoldWeight is set as a number, whereas the list method sets it as the
                    // string "0".
                    entity.GoldWeight = (0);
                }
                else
                {
                    // Same selection as in the list method: a unique id match wins, otherwise the
                    // match is narrowed by GoldTypeId.
                    if (priceList.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).Count() == 1)
                    {
                        buysumPrice = priceList.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).FirstOrDefault();
                    }
                    else
                    {
                        buysumPrice = priceList.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper() && n.GoldTypeId == entity.GoldTypeId).FirstOrDefault();
                    }
                    if (buysumPrice != null && buysumPrice.GoldWeightShopMark == 0)
                    {
                        entity.GoldWeight = (0);
                    }
                }


                entity.Mapper(ref plusOrderEntryw);
                if (Extensions.IsNotEmptyList(searchProducts))
                {
                    var searchProduct = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);
                    if (searchProduct != null)
                    {
                        // Unlike the list method, no AppId or client check guards the tag and
                        // purity rewrite here.
                        if (GoldTag4to3Mark && searchProduct.Four9ToThree9Mark == 1)
                        {
                            plusOrderEntryw.Title = plusOrderEntryw.Title.Replace("足金999.9", "足金999");
                            plusOrderEntryw.Parameters = plusOrderEntryw.Parameters.Replace("足金999.9", "足金999");
                            plusOrderEntryw.Tags = TjCommon.GetTagNames(searchProduct.TagsStr?.Replace("999.9,", "999,"));
                        }
                        else
                        {
                            plusOrderEntryw.Tags = TjCommon.GetTagNames(searchProduct.TagsStr);
                        }
                        if (searchProduct.CategoryId == EnumCategoryId.GoldTypeIdJT)
                        {
                            GoldTypeIdJTWeight = GoldTypeIdJTWeight + entity.GoldWeight.ToDouble();

                        }
                        // Same counting rule as in the list method: mode 2, or mode 3 with group
                        // weight below the product minimum.
                        if (buysumPrice != null && (buysumPrice.PriceAddMode == 2 || (buysumPrice.PriceAddMode == 3 && buysumPrice.GroupGoldWeight.ToDouble() < searchProduct.MinGoldWeight)))
                            zeroCount++;
                    }
                }

                PlusOrderEntry.Add(plusOrderEntryw);
                plusOrderEntryw = new PlusOrderEntry();
            }
            // Also true for an order with no lines, which then gets a zero GoldPrice.
            if (zeroCount == winGetPlusOrderEntry.OrderEntry.Length)
            {
                resOrderEntry.GoldPrice = (0);
            }
            // Called before OrderEntry is replaced with the entries built above, unlike the list
            // method, which assigns first.
            OwnDataConvert.GetOrderCountdown(resOrderEntry, GoldTypeIdJTWeight);
            resOrderEntry.OrderEntry = PlusOrderEntry;

            if (Extensions.IsNotEmpty(resOrderEntry.OpenId))
            {
                // Looked up only when OpenId is present, by passing the OpenId as a JSON query
                // object.
                resOrderEntry.ClerkConsumerModel = new ClientConsumerMainBLL().GetResClerkConsumerModel(new { OpenId = resOrderEntry.OpenId }.ToJson());
            }

            return resOrderEntry;
        }
        #endregion

    }
}
