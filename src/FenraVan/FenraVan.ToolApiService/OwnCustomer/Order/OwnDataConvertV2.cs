/*
 * Converts order records of type ResWinGetPlusOrderList into ResPlusOrderList response models.
 * While doing so it applies the customer's price-mechanism rules to each entry's gold weight,
 * rewrites tags and titles for marked products, and copies express state from synced client
 * records. GetResOrderList loads the price mechanisms and a WeChat pay permission flag once per
 * call. It then walks each order and its entries and builds a new response entry for each. A
 * per-order weight total for one category is passed, with the permission flag, to
 * OwnDataConvert.GetOrderListCountdown and then reset.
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
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using ResWinGetPlusOrderList = zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinGetPlusOrderList;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 实体类转换
    /// 增加订单条数输出
    /// </summary>
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// 转换返回模型
        /// </summary>
        /// <param name="orderLists"></param>
        /// <returns></returns>
        public static List<ResPlusOrderList> GetResOrderList(List<ResWinGetPlusOrderList> orderLists, List<ClientAddPriceModel> ClientAddPriceList = null, IEnumerable<ClientOrderTocEntity> clientOrderTocs = null, List<SearchProductMainModel> searchProducts = null, RequestHead<ClientEntity> client = null)
        {
            #region 加价
            // The created instance is not kept, so only whatever its constructor does takes
            // effect.
            new PriceMechanismUtil(null);
            #endregion

            List<ResPlusOrderList> resLists = new List<ResPlusOrderList>();
            ResPlusOrderList entity = new ResPlusOrderList();
            List<PlusOrderEntry> rentity = new List<PlusOrderEntry>();
            PlusOrderEntry pentity = new PlusOrderEntry();
            try
            {

                #region 加价
                // Without client data the list is empty, so every lookup below finds nothing and
                // leaves SubmitData null for entries that have a BuyCategoryId.
                List<AllPriceMechanismList> AllPriceMechanismLists = client?.Data == null ? new List<AllPriceMechanismList>() : new DataCenterV2().GetAllPriceMechanismList(client.Data.CustomerId);
                #endregion

                // Fetched once per call and shared by every order passed to GetOrderListCountdown.
                bool checkwxpay = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "WxPayMark" }, null).Data.ToBool();//微信支付权限
                double groupZckWeight = 0;
                foreach (var item in orderLists)
                {
                    entity = new ResPlusOrderList();
                    CommonMethod.Mapper<ResPlusOrderList, ResWinGetPlusOrderList>(item, ref entity);
                    // Express state is overwritten only when synced records were supplied and one
                    // matches the order; the first record with the same OrderId wins.
                    if (clientOrderTocs.IsNotEmptyList())
                    {
                        //值不为空  用户同步了EC订单日志状态
                        var clientOrderToc = clientOrderTocs.FirstOrDefault(t => t.OrderId == item.OrderId);
                        if (clientOrderToc.IsNotEmpty())
                        {
                            entity.ExpressState = clientOrderToc.ExpressState.ToInt();
                        }
                    }


                    // A null GoldTag counts as unmarked.
                    bool isFour9 = item.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;

                    rentity = new List<PlusOrderEntry>();
                    int priceshopMarkCount = 0;
                    foreach (var res in item.OrderEntry)
                    {
                        #region 加价

                        //饰品加价
                        var PartGoodsJson = res.PartGoodsJson.ToObject<dynamic>();
                        string priceAddId = PartGoodsJson?.BuyCategoryId;
                        AllPriceMechanismList SubmitData = new AllPriceMechanismList();
                        // Entries whose PartGoodsJson has no BuyCategoryId always show a gold
                        // weight of zero, and SubmitData stays a fresh, non-null object.
                        if (priceAddId.IsEmpty())
                        {
                            res.GoldWeight = 0.ToString();
                        }
                        else
                        {
                            // Ids are compared case-insensitively through ToUpper. A single match
                            // is used whatever its gold type; with none or several matches,
                            // GoldTypeId narrows the choice and the first hit wins, and no hit
                            // gives null.
                            if (AllPriceMechanismLists.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).Count() == 1)
                            {
                                SubmitData = AllPriceMechanismLists.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper()).FirstOrDefault();
                            }
                            else
                            {
                                SubmitData = AllPriceMechanismLists.Where(n => n.PriceAddId.ToUpper() == priceAddId.ToUpper() && n.GoldTypeId == res.GoldTypeId).FirstOrDefault();
                            }
                            // A matched mechanism with GoldWeightShopMark 0 hides the entry's gold
                            // weight.
                            if (SubmitData != null && SubmitData.GoldWeightShopMark == 0)
                            {
                                res.GoldWeight = 0.ToString();
                            }
                        }

                        #endregion
                        // pentity is replaced with a new object after each Add, so entries in
                        // rentity never share an instance.
                        CommonMethod.Mapper<PlusOrderEntry, WinOrderEntry>(res, ref pentity);

                        #region 转换标签相关
                        if (searchProducts.IsNotEmptyList())
                        {
                            var product = searchProducts.FirstOrDefault(t => t.ProductId == res.GoodsId);
                            if (product != null)
                            {
                                // For example "足金999.9" becomes "足金999", and a tag string
                                // "999.9,x" becomes "999,x" before tag names are built.
                                if (isFour9 && product.Four9ToThree9Mark == 1)
                                {
                                    //去掉999.9   去掉四个9
                                    pentity.Title = pentity.Title.Replace("足金999.9", "足金999");
                                    pentity.Parameters = pentity.Parameters.Replace("足金999.9", "足金999");
                                    pentity.Tags = TjCommon.GetTagNames(product.TagsStr?.Replace("999.9,", "999,"));
                                }
                                else
                                {
                                    pentity.Tags = TjCommon.GetTagNames(product.TagsStr);
                                }

                                // The weight added here is the value after the zeroing above, so
                                // hidden weights contribute 0.
                                if (product.CategoryId == EnumCategoryId.GoldTypeIdJT)
                                {
                                    //总重计算
                                    groupZckWeight += res.GoldWeight.ToDouble(3);
                                }
                                // Counts entries whose mechanism is mode 2, or mode 3 with a group
                                // gold weight below the product's minimum. Entries without a
                                // matching product in searchProducts are never counted.
                                if (SubmitData != null && (SubmitData.PriceAddMode == 2 || (SubmitData.PriceAddMode == 3 && SubmitData.GroupGoldWeight.ToDouble() < product.MinGoldWeight)))
                                {
                                    priceshopMarkCount++;
                                }
                            }
                        }
                        #endregion

                        if (pentity.Tags == null)
                        {
                            pentity.Tags = new List<NormalTag>();
                        }
                        pentity.CostPrice = res.CostPrice.ToDouble();
                        pentity.SellPrice = res.SellPrice.ToDouble();
                        pentity.GoldWeight = res.GoldWeight.ToDouble();
                        pentity.Quantity = res.Quantity.ToInt();
                        rentity.Add(pentity);
                        pentity = new PlusOrderEntry();
                    }

                    // The order's gold price becomes 0 only when every entry was counted. An order
                    // with no entries also matches, since 0 equals 0.
                    if (priceshopMarkCount == item.OrderEntry.Length)
                    {
                        entity.GoldPrice = 0;
                    }
                    entity.OrderEntry = rentity;
                    OwnDataConvert.GetOrderListCountdown(entity, groupZckWeight, new SearchExpendModel() { WxPayMark = checkwxpay });
                    // Reset so that the next order's total starts from zero.
                    groupZckWeight = 0;
                    resLists.Add(entity);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the orders finished before the failure are still
                // returned.
                Utils.Info("GetResOrderList", ex.Message);
            }
            return resLists;
        }
    }
}
