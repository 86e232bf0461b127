/*
 * Builds the home-page category layout for the verified customer. After client verification it
 * returns a cached response when one exists. Otherwise it counts products per top-level category,
 * splits the categories into upper-left, upper-right and other groups by sort code, and caches the
 * result. Counts come from DataCenter, and grouping is handed to ConvertMethod.GetV2CategoryData.
 * Both the response and the intermediate category list are kept in the redis cache under a key
 * built from the method name and customer id, with expiry taken from the DataExpireTime setting.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Base;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData: IStoreData
    {
        public ResListEntity<List<ResStyleModel>> GetIndexCategoryList()
        {
            ResListEntity<List<ResStyleModel>> response = new ResListEntity<List<ResStyleModel>>().Create();
            // The verification result is stored in the client field, and TjCommon.GetUser later
            // reads the customer from it.
            client = new VerificationHelp().Verification();

            if (client.Code != EnumCode.成功)
            {
                // A failed verification returns before the timer starts, so the error response
                // carries no Costtime.
                response.Error(client); return response;
            }
            var mSpan = CommonHelper.TimerStart();
            try
            {
                var key = string.Empty; var isCache = true;
                ClientEntity user = TjCommon.GetUser(client);

                // The key reads "ToolWcfService_StoreData_GetIndexCategoryList_" plus the customer
                // id. When there is no user the id part is empty, so all such callers share one
                // entry.
                key = "ToolWcfService_StoreData_" + System.Reflection.MethodBase.GetCurrentMethod().Name + "_" + user?.CustomerId;

                if (isCache)
                {
                    var cacheResult = redisCache.GetCache<ResListEntity<List<ResStyleModel>>>(key);
                    // A cached response with RecordCount 0 is not served, so an empty layout is
                    // rebuilt on every call.
                    if (cacheResult != null && cacheResult.RecordCount > 0)
                    {
                        // Costtime is replaced with this call's elapsed time, so the stored timing
                        // is not returned.
                        cacheResult.Costtime = CommonHelper.TimerEnd(mSpan);
                        return cacheResult;
                    }
                }
                {
                    // 获取分类列表数据
                    var dataList = redisCache.GetCache<List<ResCategoryData>>(key);
                    if (!dataList.IsNotEmptyList())
                    {
                        dataList = new List<ResCategoryData>();

                        DataCenter dataCenter = new DataCenter();

                        // Only root categories, those with ParentId "0", become entries; their
                        // children are not listed.
                        var categoryModelList = dataCenter.GetCategoryModelList().Where(t => t.ParentId == "0");

                        var productCategoryList = dataCenter.GetProductCategoryList(new StoreBaseEntity()
                        {
                            CustomerId = user?.CustomerId
                        });

                        foreach (var item in categoryModelList)
                        {
                            var model = new ResCategoryData()
                            {
                                CategoryId = item.CategoryId,
                                CategoryName = item.CategoryName,
                                ImageUrl = item.ImageUrl,
                                Sort = item.SortCode.ToInt(),
                                SearchCategoryKey = "CategoryId",
                                CategoryValue = productCategoryList.Where(t => t.CategoryId == item.CategoryId).Sum(t => t.Nums).ToInt(),
                                Unit = "件"
                            };

                            dataList.Add(model);
                        }

                        // Expiry is the current time plus DataExpireTime minutes read from config.
                        redisCache.WriteCache<List<ResCategoryData>>(dataList, key, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                    }

                    // 指定排序的分类
                    Dictionary<int, int> leftSortDic = new Dictionary<int, int>()
                {
                    { 1, 1 },
                    { 10, 2 },
                    { 20, 2 }
                };
                    Dictionary<int, int> rightSortDic = new Dictionary<int, int>()
                {
                    { 40, 1 },
                    { 50, 2 },
                    { 60, 2 }
                };
                    // Every Sort value that is neither a left nor a right key falls into the Other
                    // group.
                    List<int> otherSortList = dataList.Where(t => !leftSortDic.Keys.Contains(t.Sort) && !rightSortDic.Keys.Contains(t.Sort)).Select(t => t.Sort).ToList();

                    #region 不显示的分类
                    // These sort codes are in neither dictionary, so without these removals they
                    // would appear in the Other group.
                    otherSortList.Remove(90);
                    otherSortList.Remove(110);
                    otherSortList.Remove(150);
                    otherSortList.Remove(160);
                    #endregion

                    List<ResStyleModel> resData = new List<ResStyleModel>();

                    if (dataList.IsNotEmptyList())
                    {
                        var leftClassifyList = ConvertMethod.GetV2CategoryData(dataList, leftSortDic, null, "Classification");
                        var rightClassifyList = ConvertMethod.GetV2CategoryData(dataList, rightSortDic, null, "Classification");
                        // The Other group is selected by a list of sort codes, so no dictionary is
                        // passed, while the left and right groups pass no list.
                        var otherClassifyList = ConvertMethod.GetV2CategoryData(dataList, null, otherSortList, "Classification");

                        // Each group is added only when it has entries, so resData holds zero to
                        // three groups, always in the order left, right, other.
                        if (leftClassifyList != null && leftClassifyList.Count() > 0)
                        {
                            resData.Add(new ResStyleModel()
                            {
                                StyleName = "UpperLeft",
                                Columns = 3,
                                CategoryList = leftClassifyList
                            });
                        }

                        if (rightClassifyList != null && rightClassifyList.Count() > 0)
                        {
                            resData.Add(new ResStyleModel()
                            {
                                StyleName = "UpperRight",
                                Columns = 3,
                                CategoryList = rightClassifyList
                            });
                        }

                        if (otherClassifyList != null && otherClassifyList.Count() > 0)
                        {
                            resData.Add(new ResStyleModel()
                            {
                                StyleName = "Other",
                                Columns = otherClassifyList.Count(),
                                CategoryList = otherClassifyList
                            });
                        }
                    }

                    response.Data = resData;
                    // RecordCount counts groups, not categories, so a layout with no groups is
                    // never served from cache.
                    response.RecordCount = resData.Count();

                    response.Costtime = CommonHelper.TimerEnd(mSpan);

                    // The response is written after Costtime is set, so the cached copy keeps this
                    // call's time until a cache hit replaces it.
                    if (isCache) redisCache.WriteCache(response, key, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                // On an exception nothing is written to cache, and the response goes back carrying
                // the error.
                response.Error(ex, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return response;
        }
    }
}
