/*
 * Converts order data from a remote order service into the response models this service returns,
 * either one order or a list of orders. Both methods first copy the source object onto a new
 * response object with CommonMethod.Mapper and then walk each order line. For each line they find
 * the client's price-add setting by a built id, blank the line's gold weight when that setting
 * calls for it, and fill tags from a matching search product. When both the order and the product
 * carry the Four9ToThree9Mark flag, "999.9" is shown as "999". Gold weights of lines whose product
 * is in the GoldTypeIdJT category are summed and passed to a countdown helper with the finished
 * order.
 */
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity;
using System;
using System.Collections.Generic;
using System.Linq;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 转换工具类
    /// </summary>
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// 转换成订单信息项
        /// </summary>
        /// <param name="winGetPlusOrderEntry"></param>
        /// <returns></returns>
        public static ResPlusOrderEntry GetResOrderEntry(this ResWinGetPlusOrderEntry winGetPlusOrderEntry, List<ClientAddPriceModel> ClientAddPriceList, List<SearchProductMainModel> searchProducts = null)
        {
            ResPlusOrderEntry resort = new ResPlusOrderEntry();

            // Top-level fields are copied first, then Accept and Certificate are mapped into new
            // OutAccept and OutCertificate objects and assigned to the response.
            CommonMethod.Mapper(winGetPlusOrderEntry, ref resort);

            OutAccept accept = new OutAccept();
            CommonMethod.Mapper(winGetPlusOrderEntry.Accept, ref accept);
            resort.Accept = accept;

            OutCertificate certificate = new OutCertificate();
            CommonMethod.Mapper(winGetPlusOrderEntry.Certificate, ref certificate);
            resort.Certificate = certificate;
            // This is a substring check on GoldTag, and a null GoldTag counts as false.
            bool FourtoThreeMark = winGetPlusOrderEntry.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;

            // Turns false as soon as any line has its weight blanked, and the whole order's
            // TotalGoldWeight is then zeroed after the loop.
            bool isweighmark = true;
            List<PlusOrderEntry> plusOrderEntries = new List<PlusOrderEntry>();
            // One instance is filled per line, added to the list, then replaced with a new one, so
            // each list element is a distinct object.
            PlusOrderEntry plusOrderEntry = new PlusOrderEntry();
            double totalGoldWeight = 0;
            int delPriceCount = 0;
            foreach (var entity in winGetPlusOrderEntry.OrderEntry)
            {
                #region 克重限制判断
                string comparePriceAddId = "";
                // TZJT lines build the lookup id from price mechanism and category; all other
                // lines use price mechanism and gold type.
                if (entity.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                {
                    comparePriceAddId = GetClientAddPriceId(entity.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                }
                else
                {
                    comparePriceAddId = GetClientAddPriceId(entity.PriceMechanismId, entity?.GoldTypeId, "");
                }

                // Takes the ShopSearchSetting of the first matching entry. With no match cl is
                // null, so no weight is blanked and the line is not counted in delPriceCount.
                var cl = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId)?.ShopSearchSetting;
                double entityGoldWeight = entity.GoldWeight.ToDouble();
                // Weight is blanked for category 1 or 2 when GoldWeightShopMark is 0. For category
                // 3 it is blanked at or below GroupGoldWeight whatever the mark, and above it only
                // when the mark is 0. Example: with GroupGoldWeight 5, a weight of 3 is blanked,
                // and a weight of 8 with mark 1 is kept.
                if (cl != null && cl.AddPriceCategory == 1 && cl.GoldWeightShopMark == 0
                   || cl != null && cl.AddPriceCategory == 2 && cl.GoldWeightShopMark == 0
                   || cl != null && cl.AddPriceCategory == 3 && (entityGoldWeight <= cl.GroupGoldWeight || entityGoldWeight > cl.GroupGoldWeight && cl != null && cl.GoldWeightShopMark == 0))
                {
                    // entityGoldWeight still holds the value read before blanking, so the JT total
                    // below adds the real weight.
                    entity.GoldWeight = 0;
                    isweighmark = false;
                }
                // Counts lines whose gold price is hidden: every category 2 line, and category 3
                // lines at or below the group weight, whatever the mark.
                if (cl != null && cl.AddPriceCategory == 2 || cl != null && cl.AddPriceCategory == 3 && entityGoldWeight <= cl.GroupGoldWeight)
                {
                    delPriceCount += 1;
                }
                #endregion
                // Mapping runs after blanking, so the output line gets the zeroed weight.
                CommonMethod.Mapper(entity, ref plusOrderEntry);
                // Without search products the tags stay as mapped and the JT total is not added
                // to; a null Tags is replaced by an empty list below.
                if (searchProducts.IsNotEmptyList())
                {
                    var search = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);
                    if (search != null)
                    {
                        // Both the order flag and the product's Four9ToThree9Mark must be set.
                        // Title and Parameters then show "足金999" in place of "足金999.9", and each
                        // "999.9," tag entry becomes "999,".
                        if (FourtoThreeMark && search.Four9ToThree9Mark == 1)
                        {
                            plusOrderEntry.Title = plusOrderEntry.Title.Replace("足金999.9", "足金999");
                            plusOrderEntry.Parameters = plusOrderEntry.Parameters.Replace("足金999.9", "足金999");
                            plusOrderEntry.Tags = TjCommon.GetTagNames(search.TagsStr?.Replace("999.9,", "999,"));
                        }
                        else
                        {
                            plusOrderEntry.Tags = TjCommon.GetTagNames(search.TagsStr);
                        }
                        // Only lines matched to a product in the GoldTypeIdJT category add to the
                        // total.
                        if (search.CategoryId == EnumCategoryId.GoldTypeIdJT)
                        {
                            totalGoldWeight += entityGoldWeight;
                        }
                    }
                }

                if (plusOrderEntry.Tags == null)
                {
                    plusOrderEntry.Tags = new List<NormalTag>();
                }

                plusOrderEntry.MainStoneMark = ConvertMethod.GetMainStoneMark(entity.PriceMechanismId);
                plusOrderEntry.SpecialMark = ConvertMethod.GetSpecialMark(entity.PriceMechanismId);
                plusOrderEntries.Add(plusOrderEntry);
                plusOrderEntry = new PlusOrderEntry();
            }
            // The gold price is zeroed only when every line was counted. For example, 3 lines with
            // 2 counted keep PLUSGoldPrice. An empty OrderEntry gives 0 == 0 and also zeroes the
            // price.
            if (delPriceCount == winGetPlusOrderEntry.OrderEntry.Length)
            {
                resort.GoldPrice = 0;
            }
            else
            {
                resort.GoldPrice = resort.PLUSGoldPrice;
            }
            // The JT weight total goes to the countdown helper before OrderEntry and the
            // TotalGoldWeight override are set on the response.
            GetOrderCountdown(resort, totalGoldWeight);
            totalGoldWeight = 0;
            resort.OrderEntry = plusOrderEntries;
            if (!isweighmark)
            {
                resort.TotalGoldWeight = 0;
            }
            return resort;
        }

        /// <summary>
        /// 转换成订单详情
        /// </summary>
        /// <param name="orderLists"></param>
        /// <param name="clientOrderTocs"></param>
        /// <param name="searchProducts"></param>
        /// <returns></returns>
        public static List<ResPlusOrderList> GetResOrderList(this List<ResWinGetPlusOrderList> orderLists, List<ClientAddPriceModel> ClientAddPriceList, IEnumerable<ClientOrderTocEntity> clientOrderTocs, List<SearchProductMainModel> searchProducts = null, RequestHead<ClientEntity> client = null)
        {
            List<ResPlusOrderList> res = new List<ResPlusOrderList>();
            ResPlusOrderList resPlusOrder = new ResPlusOrderList();
            List<PlusOrderEntry> plusOrderEntries = new List<PlusOrderEntry>();
            PlusOrderEntry plusOrderEntry = new PlusOrderEntry();
            try
            {
                // The role lookup runs once for the whole list with channel "WxPayMark", and its
                // Data is used as the pay flag for every order.
                var roleinfo = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "WxPayMark" }, null);
                bool isWxpay = roleinfo.Data.ToBool();

                double totalGoldWeight = 0;
                foreach (var item in orderLists)
                {
                    resPlusOrder = new ResPlusOrderList();
                    CommonMethod.Mapper(item, ref resPlusOrder);
                    // ExpressState comes from the first toc entry with the same OrderId, and
                    // orders without one keep the mapped value.
                    if (clientOrderTocs.IsNotEmptyList())
                    {
                        var expressorder = clientOrderTocs.FirstOrDefault(t => t.OrderId == item.OrderId);
                        if (expressorder.IsNotEmpty())
                        {
                            resPlusOrder.ExpressState = expressorder.ExpressState.ToInt();
                        }
                    }
                    bool FourtoThreeMark = item.GoldTag?.Contains("[Four9ToThree9Mark]") ?? false;

                    // Each order gets a new entry list; the per-line instance is reused the same
                    // way as in GetResOrderEntry.
                    plusOrderEntries = new List<PlusOrderEntry>();
                    foreach (var entity in item.OrderEntry)
                    {
                        string comparePriceAddId = "";
                        if (entity.CategoryItemId.ToUpper() == EnumCategoryItemId.CategoryItemIdTZJT)
                        {
                            comparePriceAddId = GetClientAddPriceId(entity.PriceMechanismId, "", EnumCategoryItemId.CategoryItemIdTZJT);
                        }
                        else
                        {
                            comparePriceAddId = GetClientAddPriceId(entity.PriceMechanismId, entity?.GoldTypeId, "");
                        }

                        var cl = ClientAddPriceList.FirstOrDefault(t => t.PriceAddId == comparePriceAddId);
                        double entityGoldWeight = entity.GoldWeight.ToDouble(3);
                        // Unlike the single-order method, nothing is counted for the gold price or
                        // the order total here; only the line's weight string is set to "0".
                        if (cl != null)
                        {
                            var setting = cl.ShopSearchSetting;
                            if (setting != null && setting.AddPriceCategory == 1 && setting.GoldWeightShopMark == 0
                                  || setting != null && setting.AddPriceCategory == 2 && setting.GoldWeightShopMark == 0
                                  || setting != null && setting.AddPriceCategory == 3 && (entityGoldWeight <= setting.GroupGoldWeight || entityGoldWeight > setting.GroupGoldWeight && setting != null && setting.GoldWeightShopMark == 0))
                            {
                                entity.GoldWeight = "0";
                            }
                        }
                        CommonMethod.Mapper(entity, ref plusOrderEntry);
                        if (searchProducts.IsNotEmptyList())
                        {
                            var search = searchProducts.FirstOrDefault(t => t.ProductId == entity.GoodsId);
                            if (search != null)
                            {
                                if (FourtoThreeMark && search.Four9ToThree9Mark == 1)
                                {
                                    plusOrderEntry.Title = plusOrderEntry.Title.Replace("足金999.9", "足金999");
                                    plusOrderEntry.Parameters = plusOrderEntry.Parameters.Replace("足金999.9", "足金999");
                                    plusOrderEntry.Tags = TjCommon.GetTagNames(search.TagsStr?.Replace("999.9,", "999,"));
                                }
                                else
                                {
                                    plusOrderEntry.Tags = TjCommon.GetTagNames(search.TagsStr);
                                }
                                if (search.CategoryId == EnumCategoryId.GoldTypeIdJT)
                                {
                                    totalGoldWeight += entityGoldWeight;
                                }
                            }
                        }

                        if (plusOrderEntry.Tags == null)
                        {
                            plusOrderEntry.Tags = new List<NormalTag>();
                        }

                        // Numeric fields are set again from the source strings after mapping, so
                        // GoldWeight reflects any blanking above.
                        plusOrderEntry.CostPrice = entity.CostPrice.ToDouble();
                        plusOrderEntry.SellPrice = entity.SellPrice.ToDouble();
                        plusOrderEntry.GoldWeight = entity.GoldWeight.ToDouble();
                        plusOrderEntry.Quantity = entity.Quantity.ToInt();
                        plusOrderEntry.SpecialMark = ConvertMethod.GetSpecialMark(entity.PriceMechanismId);

                        plusOrderEntries.Add(plusOrderEntry);
                        plusOrderEntry = new PlusOrderEntry();
                    }
                    resPlusOrder.OrderEntry = plusOrderEntries;
                    // The total is reset after each order, so each countdown sees only that
                    // order's lines.
                    GetOrderListCountdown(resPlusOrder, totalGoldWeight, new SearchExpendModel { WxPayMark = isWxpay });
                    totalGoldWeight = 0;
                    res.Add(resPlusOrder);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is logged by message and the partial list is returned. The order
                // being built at the time of failure is left out, because it is only added at the
                // end of its loop.
                Utils.Info("GetResOrderList", ex.Message);
            }
            return res;
        }
    }
}
