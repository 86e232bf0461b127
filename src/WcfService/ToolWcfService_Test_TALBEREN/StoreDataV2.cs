/*
 * Serves store mini-program calls for real-time gold prices and for style or material category
 * lists. Each public method first verifies the caller and stores the result in the class-level
 * client. If verification fails, it copies the error into the response and returns before the
 * timer starts. The verified client then scopes later lookups to the calling customer. The
 * gold-price method builds a retail group from the customer's price mechanism and an optional
 * recycling group from accessory price-add entries filtered by search settings. The category
 * methods force the classification main-stone mark before delegating to ZJDataInfoV2.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {
        #region 私有变量
        //价格机制
        #endregion

        #region 商城小程序
        /// <summary>
        /// 获取实时金价
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<RealTimeGoldPriceRes>> GetAllRealTimeGoldPrice()
        {
            ResListEntity<List<RealTimeGoldPriceRes>> Res = new ResListEntity<List<RealTimeGoldPriceRes>>();
            // This method calls Verification(), while both category methods below call
            // Verification2().
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.success)
            {
                Res.Error(client);
                return Res;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                Res.Data = new List<RealTimeGoldPriceRes>();
                // When GetMode returns null, the null-conditional yields a null set id, and that
                // null is still passed to GetRealTimeGoldPrice.
                var v2Id = priceMechanismCenter.GetMode(client.Data.CustomerId)?.ShopGoldPriceV2SetId;
                List<RealTimeGoldPriceOutput> goldPriceList = priceMechanismCenter.GetRealTimeGoldPrice(v2Id)
                                .Where(n => n.PriceNameMark == 1).Where(n => n.PriceAddMode != 2).ToList();
                // The role mark for this channel is converted to a bool. When it is false, both
                // WhereIF filters below leave the list unchanged.
                bool isSkipCustomerRole = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                // The first filter drops one price-add id. The second drops entries of one gold
                // type unless they carry one of two allowed price-add ids.
                goldPriceList = goldPriceList.WhereIF(isSkipCustomerRole, n => n.PriceAddId != "ab71decb-957c-472f-a16a-99bc3a07b641")
                    .WhereIF(isSkipCustomerRole, n => n.GoldTypeId != "93ba8aac-5f13-4d3c-8e41-448189de4f12" || n.PriceAddId == "3eeb217f-6024-4f9f-8fb7-1bdb46172c47" || n.PriceAddId == "d53bd4f9-04ca-441d-aaea-6e675f5eec3e") //如果是客户为模式3的时候不显示加价配置为3.925W加锻 3.905W加锻
                    .ToList();
                // Base gold prices are fetched once with no filters and then matched by name for
                // each item inside the loop.
                var goldData = new ZJCommonInfo(client).GetBaseGoldPrice(null, null).Data;
                foreach (var item in goldPriceList)
                {
                    // Matches GoldName against the item's GoldTypePriceBase. When nothing matches,
                    // FirstOrDefault gives the type's default value.
                    var goldB = goldData.Where(n => n.GoldName == item.GoldTypePriceBase).Select(n => n.Price).FirstOrDefault();
                    var priceType = item.GoldPriceCategory;
                    // For the product-price category the shown price is the base plus the unit
                    // offset, e.g. base 400 and unit 15 give 415. Other categories show the unit
                    // value alone.
                    if (priceType == Convert.ToInt32(EnumShowPriceType.ProductPrice))
                    {
                        item.GoldPrice = goldB.ToDecimal() + item.GoldPriceUnit;
                    }
                    else
                    {
                        item.GoldPrice = item.GoldPriceUnit;
                    }
                }
                // The retail group is added even when filtering left no entries, so Data always
                // holds at least this group with SortCode 1.
                Res.Data.Add(new RealTimeGoldPriceRes()
                {
                    Title = "零售金价",
                    Icon = "icon-qiandaizi-xianxing",
                    SortCode = 1,
                    Datas = goldPriceList
                });
                //搜索配置
                var searchSettingList = new DataCenter().GetShopSearchSetting(new { CustomerId = client.Data?.CustomerId }.ToJson());
                //产品加价
                ResEntity<ResCustomerPriceRate> rateRes =  new ZJDataInfoV2(client).GetCustomerPriceAddList(new ReqPriceAddModel()
                {
                    CategoryId = Convert.ToInt32(EnumProdCatalog.AccessoryCategory)
                },client);
                // If the price-add call fails or returns no data, the recycling group is simply
                // left out and the response still reports success.
                if (rateRes.Code == EnumCode.success && rateRes.Data != null)
                {
                    // Keeps only accessory settings whose gold-price mark and price-add mark both
                    // equal Gold.
                    var searchSettings = searchSettingList.Where(t => t.CategoryId == (int)EnumProdCatalog.AccessoryCategory
                            && t.GoldPriceMark == (int)EnumSearchPriceFromType.Gold
                            && t.PriceAddMark == (int)EnumSearchPriceFromType.Gold).ToList();
                    List<ClientAddPriceModel> priceAddModels = rateRes.Data.ClientAddPriceList;
                    if(priceAddModels.IsNotEmptyList())
                    {
                        List<RealTimeGoldPriceOutput> priceAddGoodsList = new List<RealTimeGoldPriceOutput>();
                        foreach (var item in priceAddModels)
                        {
                            // An entry is kept only if some filtered setting has the same
                            // PriceAddId and its category is unit price or K set price. All other
                            // entries are skipped.
                            if (searchSettings.Where(t => t.PriceAddId == item.PriceAddId).Count() == 0)
                            {//审核过后取消配置无法查看到该项目
                                continue;
                            }
                            else if (item.AddPriceCategory != Convert.ToInt32(EnumConfigAddPriceCategory.UnitPrice) && item.AddPriceCategory != Convert.ToInt32(EnumConfigAddPriceCategory.KSetPrice))
                            {
                                continue;
                            }
                            RealTimeGoldPriceOutput model = new RealTimeGoldPriceOutput()
                            {
                                PriceAddName = item.PriceAddName,
                                GoldPrice = Math.Round(item.GoldPriceCategory == Convert.ToInt32(EnumShowPriceType.ProductPrice) ? item.UnitASalePrice.ToDouble() : item.GoldPriceUnitB.ToDouble(), 2, MidpointRounding.AwayFromZero).ToDecimal(),
                            };
                            priceAddGoodsList.Add(model);
                        }
                        // The recycling group, with SortCode 2, is added only when at least one
                        // entry survived the filters.
                        if (priceAddGoodsList.IsNotEmptyList())
                        {
                            Res.Data.Add(new RealTimeGoldPriceRes()
                            {
                                Title = "回收服务",
                                Icon = "icon-new_Transaction",
                                SortCode = 2,
                                Datas = priceAddGoodsList
                            });
                        }
                    }
                }
                
                Res.Msg = "操作成功";
                Res.Costtime = CommonHelper.TimerEnd(timer);
                return Res;
            }
            catch (Exception e)
            {
                // Any exception from the lookups propagates to the caller instead of being turned
                // into an error response.
                throw e;
            }
        }

        /// <summary>
        /// 获取款式或材质分类列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResIndexGeneralCategoryData>> GetGeneralCategoryList(ReqInlayCategory data)
        {
            ResEntity<List<ResIndexGeneralCategoryData>> Res = new ResEntity<List<ResIndexGeneralCategoryData>>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.success)
            {
                Res.Error(client);
                return Res;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            // Overwrites whatever MainStoneMark the caller sent, so the lookups always use the
            // classification mark.
            data.MainStoneMark = (int)EnumMainStoneMarkType.classification;
            ZJDataInfoV2 dataInfo = new ZJDataInfoV2(client);
            List<ResIndexGeneralCategoryData> goodsTypes = new List<ResIndexGeneralCategoryData>();
            // An empty DataType fetches both style and material data. Each is added only when it
            // is non-empty and has at least one category.
            if(data.DataType.IsEmpty())
            {
                var styleData = dataInfo.GetIndexGeneralCategoryModelV2(new ReqInlayCategory() { DataType = (int)EnumProdType.Style, MainStoneMark = (int)EnumMainStoneMarkType.classification }).Data;
                if (styleData.IsNotEmpty() && styleData.CategoryData.IsNotEmptyList())
                {
                    styleData.SortCode = 1;
                    styleData.CategoryName = "款式分类";
                    goodsTypes.Add(styleData);
                }
                var materialData = dataInfo.GetIndexGeneralCategoryModelV2(new ReqInlayCategory() { DataType = (int)EnumProdType.Material, MainStoneMark = (int)EnumMainStoneMarkType.classification }).Data;
                if (materialData.IsNotEmpty() && materialData.CategoryData.IsNotEmptyList())
                {
                    materialData.SortCode = 2;
                    materialData.CategoryName = "材质分类";
                    goodsTypes.Add(materialData);
                }
            }
            else
            {
                // For a specific DataType, the result is added without the emptiness check used
                // above.
                var typeData = dataInfo.GetIndexGeneralCategoryModelV2(new ReqInlayCategory() { DataType = data.DataType, MainStoneMark = (int)EnumMainStoneMarkType.classification }).Data;
                goodsTypes.Add(typeData);
            }
            // When the list is empty, Data keeps its default, while RecordCount still reports 0.
            if(goodsTypes.IsNotEmptyList())
            {
                Res.Data = goodsTypes;
            }
            Res.RecordCount = goodsTypes.Count;
            Res.Costtime = CommonHelper.TimerEnd(timer);
            return Res;
        }

        /// <summary>
        /// 获取款式或材质分类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResIndexGeneralCategoryData> GetGeneralCategoryModel(ReqInlayCategory data)
        {
            ResEntity<ResIndexGeneralCategoryData> Res = new ResEntity<ResIndexGeneralCategoryData>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.success)
            {
                Res.Error(client);
                return Res;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            data.MainStoneMark = (int)EnumMainStoneMarkType.classification;
            ZJDataInfoV2 dataInfo = new ZJDataInfoV2(client);
            // Res is replaced by the delegate's own response, so its code and message come from
            // there. Only Costtime is set afterwards.
            Res = dataInfo.GetIndexGeneralCategoryModelV2(data);
            Res.Costtime = CommonHelper.TimerEnd(timer);
            return Res;
        }

        #endregion
    }
}
