using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity;
using Newtonsoft.Json;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.DataBase.Repository;
using System.Web.Util;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        //01 缓存服务
        //02 数据服务

        /// <summary>
        /// 公共请求头
        /// </summary>


        /// <summary>
        /// 获取分类列表
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResListEntity<List<ResIndexCategoryData>> GetClassificationList(StoreBaseEntity data, RequestHead<ClientEntity> Client = null)
        {
            ResListEntity<List<ResIndexCategoryData>> res = new ResListEntity<List<ResIndexCategoryData>>();
            if (Client != null) client = Client;
            try
            {
                ClientEntity loginInfo = TjCommon.GetUser(client);
                List<ResIndexCategoryData> resDataList = new List<ResIndexCategoryData>();
                string uiVersion = "v20211117";
                ResIndexCategoryData resData = new ResIndexCategoryData();
                int appId = StoreCommon.GetCurrAppId(client);
                var redisKey = string.Format("zhaojinapi_IndexCategoryData_{0}_{1}_{2}", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, appId == 1 ? 1 : client.AppId.ToInt(), loginInfo?.CustomerId);
                List<ResCategoryData> result = new List<ResCategoryData>();
                result = redisCache.GetCache<List<ResCategoryData>>(redisKey);
                if (!result.IsNotEmptyList())
                {
                    if (data.CustomerId.IsEmpty()) data.CustomerId = loginInfo?.CustomerId;
                    bool is9ToThree9Customer = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                    var productClassificationList = dataService.GetProductStockNums(new ProductSearch { CustomerId = data.CustomerId, Four9ToThree9Mark = is9ToThree9Customer ? 1 : 0, MainStoneMark = 2 });
                    int TagItemId = 0;
                    result = new List<ResCategoryData>();
                    List<string> classificationIdsOther = new List<string>();
                    if (!is9ToThree9Customer || appId != (int)EnumAppId.HjFoxModels)
                    {
                        #region 黄金
                        result.Add(new ResCategoryData
                        {
                            PriceMechanismId = EnumPriceMechanism.AUPriceMechanism,
                            CategoryName = "足金999",
                            CategoryId = EnumGoldType.GoldTypeId999,
                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + uiVersion + "/" + EnumGoldType.GoldTypeId999 + ".png?v=" + Str.GenUniqueText(),
                            Sort = 1,
                            SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                            CategoryValue = productClassificationList.Where(x => x.ClassificationId == EnumClassification.AU999 && x.GoldTypeId == EnumGoldType.GoldTypeId999).Sum(y => y.Nums),
                            Unit = "件"
                        });
                        result.Add(new ResCategoryData
                        {
                            PriceMechanismId = EnumPriceMechanism.AUPriceMechanism,
                            CategoryName = "足金999.9",
                            CategoryId = EnumGoldType.GoldTypeId9999,
                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + uiVersion + "/" + EnumGoldType.GoldTypeId9999 + ".png?v=" + Str.GenUniqueText(),
                            Sort = 2,
                            SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                            CategoryValue = productClassificationList.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId9999 && x.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism).Sum(y => y.Nums),
                            Unit = "件"
                        });
                    }
                    else
                    {
                        result.Add(new ResCategoryData
                        {
                            PriceMechanismId = EnumPriceMechanism.AUPriceMechanism,
                            CategoryName = "足金999",
                            CategoryId = EnumGoldType.GoldTypeId999,
                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + uiVersion + "/" + EnumGoldType.GoldTypeId999 + ".png?v=" + Str.GenUniqueText(),
                            Sort = 1,
                            SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                            CategoryValue = productClassificationList.Where(x => (x.ClassificationId == EnumClassification.AU999 && x.GoldTypeId == EnumGoldType.GoldTypeId999) || (x.GoldTypeId == EnumGoldType.GoldTypeId9999 && x.PriceMechanismId == EnumPriceMechanism.AUPriceMechanism)).Sum(y => y.Nums),
                            Unit = "件"
                        });
                    }
                    List<ResCategoryData> list = result;
                    list.Add(new ResCategoryData
                    {
                        PriceMechanismId = EnumPriceMechanism.AUPriceMechanism,
                        CategoryName = "足金999.99",
                        CategoryId = EnumGoldType.GoldTypeId99999,
                        ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + uiVersion + "/" + EnumGoldType.GoldTypeId99999 + ".png?v=" + Str.GenUniqueText(),
                        Sort = 3,
                        SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                        CategoryValue = productClassificationList.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId99999).Sum(y => y.Nums),
                        Unit = "件"
                    });
                    result.Add(new ResCategoryData
                    {
                        CategoryName = "精品黄金",
                        CategoryId = "fca8e846-ca65-4d90-86e8-14eea23b3a5a",
                        ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + uiVersion + "/fca8e846-ca65-4d90-86e8-14eea23b3a5a.png?v=" + Str.GenUniqueText(),
                        Sort = 4,
                        SearchCategoryKey = EnumSearchKey.TagItemId,
                        CategoryValue = TagItemId,
                        Unit = "件"
                    });
                    #endregion
                    #region 其他类型

                    List<string> classificationIds = new List<string>
                    {
                      "2e425b65-d262-4b58-a747-f268051189fb", //素金999.9彩金
                      "46515f67-62ed-4a9f-aefb-da0356b9c836", //素金足金999.99
                      "e93f4fd4-eb4f-4728-8386-b6d687687eed", //素金足金999彩金
                      "ea768579-476a-402c-97c3-bbc63333c01c", //足金饰品
                      "e5d621cc-5927-4efd-98a6-d163c416b99a", //足金饰品彩金
                      "751e40de-d364-48b2-bdf8-ed540c33beed", //足金饰品硬金
                      "8b70dc5f-539c-4c52-b764-409c0379bfe5",//硬金
                      "2501e142-9b5f-4630-b378-41adc89b57d0",  //特价钻
                    };
                    var productClassification = dataService.GetClassificationModelList()?.Where(t => classificationIds.Contains(t.ClassificationId.ToLower()));
                    int i = 5;
                    foreach (var item in productClassification)
                    {
                        if (item.SortCode >= 100 || item.ClassificationId == "99e42314-fc51-40cb-90f6-84bb4d63985b" || item.ClassificationId == "6af9811e-6b11-4f1e-b654-b5a72d548f03" || item.ClassificationId == "4c61232f-34df-443c-a9a3-7e48e9cc6673" || item.ClassificationName.Contains("18K")) continue;
                        result.Add(new ResCategoryData
                        {
                            CategoryName = item.ClassificationName,
                            CategoryId = item.ClassificationId,
                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + uiVersion + "/" + item.ClassificationId + ".png?v=" + Str.GenUniqueText(),
                            Sort = i++,
                            SearchCategoryKey = EnumSearchKey.ClassificationId,
                            CategoryValue = productClassificationList.Where(x => x.ClassificationId == item.ClassificationId).Sum(y => y.Nums),
                            Unit = "件"
                        });
                        classificationIdsOther.Add(item.ClassificationId);
                    }
                    //排除18K大类标签的成品
                    classificationIdsOther.Add(Config.GetValue("Classification18K"));
                    //默认顶部的18K大类
                    result.Add(new ResCategoryData
                    {
                        PriceMechanismId = EnumPriceMechanism.AU750PriceMechanism,
                        CategoryName = "18K金",
                        CategoryId = EnumGoldType.GoldTypeId18K,
                        ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + uiVersion + "/" + EnumGoldType.GoldTypeId18K + ".png?v=" + Str.GenUniqueText(),
                        Sort = 99,
                        SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                        CategoryValue = productClassificationList.Where(x => x.GoldTypeId == EnumGoldType.GoldTypeId18K).Sum(y => y.Nums),
                        Unit = "件"
                    });
                    #region 钻石、镶嵌标签

                    List<ResCategoryData> resCategoryDatas = new List<ResCategoryData>
                    {
                        new ResCategoryData
                        {
                            PriceMechanismId = EnumPriceMechanism.PriceMechanismHJXQ, CategoryName = "黄金镶嵌",
                            CategoryId = EnumPriceMechanism.PriceMechanismHJXQ,
                            Sort = 99,
                            SearchCategoryKey = EnumSearchKey.ClassificationId,
                            CategoryValue = productClassificationList
                                .Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismHJXQ).Sum(y => y.Nums),
                            Unit = "件"
                        },
                        new ResCategoryData
                        {
                            JumpType = 1, DataType = 2, PriceMechanismId = EnumPriceMechanism.PriceMechanismZSXQ,
                            CategoryName = "钻石镶嵌", CategoryId = EnumPriceMechanism.PriceMechanismZSXQ, Sort = 99,
                            SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                            CategoryValue = productClassificationList
                                .Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismZSXQ).Sum(y => y.Nums),
                            Unit = "件"
                        },
                        new ResCategoryData
                        {
                            JumpType = 1, DataType = 3, PriceMechanismId = EnumPriceMechanism.PriceMechanismTJDZ,
                            CategoryName = "特价大钻", CategoryId = EnumPriceMechanism.PriceMechanismTJDZ, Sort = 99,
                            SearchCategoryKey = EnumSearchKey.PriceMechanismIds,
                            CategoryValue = productClassificationList
                                .Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismTJDZ).Sum(y => y.Nums),
                            Unit = "件"
                        },
                        new ResCategoryData
                        {
                            PriceMechanismId = EnumPriceMechanism.PriceMechanismCPSC, CategoryName = "成品配饰",
                            CategoryId = "3468aee7-05a6-4891-9981-3b368860edc7-2",
                            ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + uiVersion + "/temp/" +
                                       "03e58999-599d-45d7-8c55-d040f62b2d89.png?v=" + Str.GenUniqueText(), Sort = 10,
                            SearchCategoryKey = EnumSearchKey.GoldTypeItemId,
                            CategoryValue = productClassificationList.Where(x => x.PriceMechanismId == EnumPriceMechanism.PriceMechanismCPSC).Sum(y => y.Nums),
                            Unit = "件"
                        }
                    };
                    result.AddRange(resCategoryDatas);

                    #endregion
                    #endregion
                    if (result.IsNotEmptyList() && appId == (int)EnumAppId.HjFoxModels)
                    {
                        //获取编辑器上的设置的分类
                        var temp = dataService.GetShopSearchSetting(new { CustomerId = loginInfo?.CustomerId }.ToJson());
                        var shopSearchSettings = temp.Where(t => t.CategoryId == 3).ToList();
                        result = OwnDataConvert.GetMatchingCategoryData(result, shopSearchSettings);
                    }
                    redisCache.WriteCache(result, redisKey, DateTime.Now.AddMinutes(DataExpireTime));
                }
                resData.CategoryData = result.OrderBy(x => x.Sort).ToList();
                resData.LineImgNum = Config.GetValue("ClassificationNum").ToInt();
                resData.CategoryName = "品类";
                resData.ImgMark = 1;
                resDataList.Add(resData);
                res.Data = resDataList;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功";
                Utils.WriteLog(" End\t " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }

        /// <summary>
        /// 获取通用品类列表
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public List<ResCategoryData> GetIndexCategoryList(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null) client = Client;
            var loginInfo = TjCommon.GetUser(client);
            string redisKey = ("ToolWcfService_ZJDataInfo_" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + "_" + loginInfo?.CustomerId);
            List<ResCategoryData> result = redisCache.GetCache<List<ResCategoryData>>(redisKey);
            if (!result.IsNotEmptyList())
            {
                result = new List<ResCategoryData>();
                #region 品类从数据服务获取
                var categoryList = dataService.GetCategoryModelList().Where(t => t.ParentId == "0");
                var productCategorys = dataService.GetProductCategoryList(new StoreBaseEntity
                {
                    CustomerId = loginInfo?.CustomerId
                });
                foreach (var item in categoryList)
                {
                    ResCategoryData resCategoryData = new ResCategoryData
                    {
                        CategoryId = item.CategoryId,
                        CategoryName = item.CategoryName,
                        ImageUrl = item.ImageUrl,
                        Sort = item.SortCode.ToInt(),
                        SearchCategoryKey = EnumSearchKey.CategoryId,
                        CategoryValue = productCategorys.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(),
                        Unit = "件",
                    };
                    result.Add(resCategoryData);
                }
                #endregion
                redisCache.WriteCache(result, redisKey, DateTime.Now.AddMinutes(DataExpireTime));
            }
            return result;
        }
    }
}
