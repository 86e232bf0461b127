/*
 * Serves special-topic data to clients as ResEntity responses. GetSpecialStaticMainFatModel
 * verifies the caller and checks Redis under a key built from customer, channel, topic id,
 * category and app type. On a miss it loads the first enabled topic record and its detail items.
 * It then keeps or drops each item by data category and app type, attaches search or module data,
 * and writes the result back to the cache. GetSpecialStyleDetailsModelList filters style detail
 * records in memory. Both methods overwrite the instance member client on each call, pass it to
 * the helper objects they build, and turn exceptions into error responses.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System.IO;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ClientService : IClientService
    {
        /// <summary>
        /// 请求体
        /// </summary>
        /// <summary>
        /// 缓存
        /// </summary>

        #region 获取专题数据

        /// <summary>
        /// 获取专题数据
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns></returns>
        public ResEntity<ResSpecialStaticMainFatModel> GetSpecialStaticMainFatModel(ReqSpecialMainModel data)
        {
            // Create() gives the response object that the later steps fill in; apart from a cache
            // hit, every exit returns this object.
            ResEntity<ResSpecialStaticMainFatModel> resData = new ResEntity<ResSpecialStaticMainFatModel>().Create();
            client = new VerificationHelp().Verification2();
            // The app type read here controls the rest of the method: type 1 keeps all products
            // and builds search parameters, while any other type resolves functional modules
            // instead.
            int type = Common.StoreCommon.GetCurrAppId(client);
            // A failed verification stops the call only when the type is 2; for other types,
            // execution goes on unless the code is one of the two checked next.
            if (client.Code != EnumCode.SUCCESS && type == 2)
            {
                resData.Error(client);
                return resData;
            }

            // Codes 1003 and 1008 stop the call for every app type, with Data cleared.
            if ((int)client.Code == 1003 || (int)client.Code == 1008)
            {
                resData.Error(client);
                resData.Data = null;
                return resData;
            }

            // The timer is started before the cache lookup so that Costtime is filled both on a
            // cache hit and after a fresh build.
            System.Diagnostics.Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                // When neither a topic id nor a channel is given, the channel defaults to "2"; the
                // cache key and the topic query both use this value.
                if (data.SpecialStaticMainId.IsEmpty() && data.ChannelCode.IsEmpty())
                {
                    data.ChannelCode = "2";
                }
                var user = TjCommon.GetUser(client);
                string cacheKey = "";
                bool isRedis = true;

                // Example: customer code C01, channel 2, no topic id, category 5 and type 1 give
                // "..._C01_2__5_True"; the trailing flag keeps type 1 results apart from other
                // types.
                cacheKey = "ToolWcfService_ClientService_GetSpecialStaticMainFatModel_" + user.CustomerEnCode + "_" + data.ChannelCode + "_" + (data?.SpecialStaticMainId) + "_" + data.CategoryId + "_" + (type == 1);
                var isCache = redisCache.GetCache<ResEntity<ResSpecialStaticMainFatModel>>(cacheKey);
                // A cached entry is returned only when its Data is not empty. Empty results
                // written at the end are stored but never served from here, so those requests
                // rebuild each time.
                if (isCache != null && isCache.Data.IsNotEmpty())
                {
                    isCache.Costtime = CommonHelper.TimerEnd(timer);
                    return isCache;
                }
                ZJCommonInfo cj = new ZJCommonInfo(client);
                // If the role mark for IsCustomActive equals 1, the topic query is limited to the
                // current customer; otherwise the customer id is blanked so the query is not
                // filtered by customer.
                if ((cj.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "IsCustomActive" }).Data.ToInt() == 1 ? true : false))
                {
                    data.CustomerId = user.CustomerId;
                }
                else
                {
                    data.CustomerId = "";
                }

                //获取专题主表数据
                var specialStaticMainList = cj.GetSpecialStaticMains(new { state = 1, SpecialStaticMainId = data.SpecialStaticMainId, CategoryId = data.CategoryId, ChannelCode = data.ChannelCode, CustomerId = data.CustomerId }.ToJson(), null, client);
                // An empty query result ends the call with a failure response.
                if (!specialStaticMainList.IsNotEmptyList())
                {
                    resData.Code = EnumCode.FAIL;
                    resData.Msg = "查无数据！";
                    resData.Data = null;
                    return resData;
                }

                // Only the first returned record is used, and it must have EnabledMark 1; the null
                // check comes first, so a missing record cannot throw here.
                var specialStaticMain = specialStaticMainList.FirstOrDefault();
                if (specialStaticMain == null || specialStaticMain?.EnabledMark != 1)
                {
                    resData.Code = EnumCode.FAIL;
                    resData.Msg = "专题不存在，请重新配置！";
                    resData.Data = null;
                    return resData;
                }

                var resSpecialStaticMainFatModel = new ResSpecialStaticMainFatModel();
                // Mapper fills the response model from the entity through the ref parameter.
                specialStaticMain.Mapper(ref resSpecialStaticMainFatModel);

                //专题活动数据
                List<SpecialStaticDetailsEntity> specialStaticDetailData = cj.GetSpecialStaticDetails(new { state = 1, SpecialStaticMainId = resSpecialStaticMainFatModel.SpecialStaticMainId }.ToJson(), null, null).OrderBy(t => t.SortCode).ToList();
                ZJDataInfoV2 zJData = new ZJDataInfoV2(client);
                if (specialStaticDetailData.IsNotEmptyList())
                {

                    // Items with DataCategoryId 1 are products; their ids are checked in one
                    // batched ProductList query rather than one query per item.
                    var productIdList = specialStaticDetailData.Where(t => t.DataCategoryId == 1).Select(t => t.DataId).ToList();
                    var productIdListSearch = new List<string>();
                    if (productIdList.IsNotEmptyList())
                    {
                        ReqProductList reqProductList = new ReqProductList()
                        {
                            ProductSearch = new ProductSearch()
                            {
                                ProductId = productIdList,
                                Platform = 1
                            }
                        };
                        var productList = zJData.ProductList(reqProductList);
                        if (productList.Code == EnumCode.SUCCESS)
                        {
                            // Only ids returned by a successful query are kept; if the query
                            // fails, the list stays empty and every product item is later skipped
                            // for non-type-1 apps.
                            productIdListSearch = productList.Data.Select(t => t.ProductId).ToList();
                        }
                        //拍乐后产品无商城/自营商城的概念，因此均返回
                        if (type == 1)
                        {
                            // For type 1, every product id is kept whatever the query returned.
                            productIdListSearch = productIdList;
                        }
                    }

                    var resSpecialStaticDetailModelList = new List<ResSpecialStaticDetailModel>();
                    // One model instance is reused across iterations. It must be replaced after
                    // each add or each skip that follows mapping, as at the resets further down;
                    // otherwise the next Mapper call would write into an object already in the
                    // list.
                    var resSpecialStaticDetailModel = new ResSpecialStaticDetailModel();
                    foreach (var item in specialStaticDetailData)
                    {
                        if (item.DataCategoryId == 1 && !productIdListSearch.Contains(item.DataId))
                        {
                            continue;
                        }
                        item.Mapper(ref resSpecialStaticDetailModel);
                        // A position is set only when both height and width are present; the start
                        // coordinates may still be null.
                        if (item.HighPx.IsNotEmpty() && item.WidePx.IsNotEmpty())
                        {
                            resSpecialStaticDetailModel.PositionBean = new PositionBean()
                            {
                                StartY = item.PointYPx != null ? item.PointYPx : null,
                                StartX = item.PointXPx != null ? item.PointXPx : null,
                                EndY = item.HighPx != null ? item.HighPx : null,
                                EndX = item.WidePx != null ? item.WidePx : null
                            };
                        }
                        // Product items keep "productDetail"; other categories get their key from
                        // ConvertSearchKey. That key later names the ProductSearch field to filter
                        // on.
                        resSpecialStaticDetailModel.SearchKey = "productDetail";
                        if (resSpecialStaticDetailModel.DataCategoryId != 1)
                        {
                            resSpecialStaticDetailModel.SearchKey = resSpecialStaticDetailModel.DataCategoryId.ConvertSearchKey();
                        }

                        if (resSpecialStaticDetailModel.DataCategoryId == 1 || resSpecialStaticDetailModel.DataCategoryId == 11)
                        {
                            if (resSpecialStaticDetailModel.DataCategoryId == 11)
                            {
                                // Category 11 items refer to another special topic, so DataId is
                                // looked up as a SpecialMainId. The item is skipped when the
                                // lookup fails or returns no type models.
                                var typeInfo = cj.GetSpecialMainFatModel(new ReqSpecialMainModel()
                                {
                                    SpecialMainId = item.DataId
                                });
                                //获取模块信息
                                if (typeInfo.Code != EnumCode.SUCCESS || (typeInfo.Code == EnumCode.SUCCESS && typeInfo.Data != null && !typeInfo.Data.SpecialTypeModelList.IsNotEmptyList()))
                                {
                                    resSpecialStaticDetailModel = new ResSpecialStaticDetailModel();
                                    continue;
                                }
                                //拍了后是以搜索条件进行跳转
                                if (type == 1)
                                {
                                    //获取搜索条件
                                    var searchParamModel = typeInfo.Data.SpecialTypeModelList.Where(t => t.SearchParam.IsNotEmpty()).FirstOrDefault();
                                    if (searchParamModel != null)
                                    {
                                        resSpecialStaticDetailModel.SearchParam = searchParamModel.SearchParam;
                                        resSpecialStaticDetailModel.MainStoneMark = searchParamModel.MainStoneMark;
                                    }
                                }
                            }
                            else
                            {
                                if (type == 1)
                                {
                                    // For type 1, a product item's search parameter is a JSON
                                    // object holding only its ProductId.
                                    resSpecialStaticDetailModel.SearchParam = new
                                    {
                                        ProductId = resSpecialStaticDetailModel.DataId
                                    }.ToJson();
                                }
                            }
                            //商城才进行下列操作
                            if (type != 1)
                            {
                                // The feature code is derived from the category; when it is empty,
                                // FunctionalModule stays unset on the item.
                                string featureCode = TjCommon.GetFunctionalCodeByDataCategoryId(item.DataCategoryId);
                                if (featureCode.IsNotEmpty())
                                {
                                    try
                                    {
                                        //获取这一特色频道的数据，需访问基础设置的功能模块获取配置数据
                                        var moduleData = cj.GetFunctionalModuleDataV3(new ReqEntryModel() { ChannelKey = "WisdomScreen" })?.Data?.ModuleModelDatas
                                    ?.Where(t => t.FunctionalModules.Where(a => a.FunctionalCode == featureCode).Count() > 0)
                                    ?.FirstOrDefault()?.FunctionalModules?.FirstOrDefault(t => t.FunctionalCode == featureCode);
                                        // For products, the module value becomes the product id.
                                        // For category 11, the topic id is appended as a query
                                        // string: value "pages/special" with DataId "A1" becomes
                                        // "pages/special?specialMainId=A1".
                                        if (item.DataCategoryId == 1)
                                        {
                                            moduleData.FunctionalValue = resSpecialStaticDetailModel.DataId;
                                        }

                                        if (item.DataCategoryId == 11)
                                        {
                                            moduleData.FunctionalValue = moduleData.FunctionalValue + "?specialMainId=" + resSpecialStaticDetailModel.DataId;
                                        }
                                        var mm = new StoreFunctionalModule();
                                        moduleData.Mapper(ref mm);

                                        resSpecialStaticDetailModel.FunctionalModule = mm;
                                    }

                                    catch (Exception)
                                    {
                                        // An exception during lookup or mapping leaves the item
                                        // with an empty module rather than failing the whole
                                        // response.
                                        resSpecialStaticDetailModel.FunctionalModule = new StoreFunctionalModule();

                                    }
                                }
                            }
                        }
                        else if (resSpecialStaticDetailModel.DataCategoryId != 1 && resSpecialStaticDetailModel.DataCategoryId != 11)
                        {
                            // Other categories turn into a product search: MapperDic copies the
                            // DataId into the ProductSearch field named by the search key,
                            // alongside the preset platform and customer.
                            var prductSearchDic = new Dictionary<string, string>() {
                                { resSpecialStaticDetailModel.SearchKey, resSpecialStaticDetailModel.DataId }
                            };
                            var productSearch = new ProductSearch()
                            {
                                Platform = 1,
                                CustomerId = user.CustomerId,
                            };

                            prductSearchDic.MapperDic(ref productSearch);
                            // Only the first page of 20 rows is requested, and the result is used
                            // only to test whether any product matches.
                            var pagination = new TALBEREN.Application.ToolEntity.Common.Pagination()
                            {
                                Page = 1,
                                Rows = 20,
                                Sidx = "SortCode",
                                Sord = "desc"
                            };

                            var reqProductList = new ReqProductList()
                            {
                                ProductSearch = productSearch,
                                Pagination = pagination
                            };
                            var searchProductActiveList = zJData.ProductList(reqProductList, client);
                            //有符合条件（搜索条件）的活动商品
                            if (searchProductActiveList.RecordCount > 0 && searchProductActiveList.Code == EnumCode.SUCCESS)
                            {
                                if (type == 1)
                                {
                                    resSpecialStaticDetailModel.SearchParam = productSearch.ToJsonIgnoreNull();
                                }
                            }
                            else//无符合条件（搜索条件）的活动商品
                            {
                                resSpecialStaticDetailModel = new ResSpecialStaticDetailModel();
                                continue;
                            }
                        }
                        // The model is added and then replaced, so the next iteration maps into a
                        // fresh object.
                        resSpecialStaticDetailModelList.Add(resSpecialStaticDetailModel);
                        resSpecialStaticDetailModel = new ResSpecialStaticDetailModel();
                    }

                    // If every item was skipped, the call fails even though the topic exists.
                    if (resSpecialStaticDetailModelList.IsNotEmptyList())
                    {
                        resSpecialStaticMainFatModel.SpecialStaticDetailModels = resSpecialStaticDetailModelList;
                        resData.Data = resSpecialStaticMainFatModel;
                        resData.Code = EnumCode.SUCCESS;
                        resData.Msg = "获取成功！";
                    }
                    else
                    {
                        resData.Data = null;
                        resData.Code = EnumCode.FAIL;
                        resData.Msg = "查无活动数据！";
                    }

                    

                }
                else
                {
                    resData.Code = EnumCode.FAIL;
                    resData.Data = null;
                    resData.Msg = "查无数据！";
                }

                // isRedis is always true here, so every result is written, including failures,
                // with an expiry of LongDataExpireTime minutes from now.
                if (isRedis)
                {
                    redisCache.WriteCache(resData, cacheKey, DateTime.Now.AddMinutes(ZJDataInfo.LongDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // The error message has the serialized request appended, and the method name is
                // passed along with it.
                resData.Error(new Exception(ex.Message + $";ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            resData.Costtime = CommonHelper.TimerEnd(timer);
            return resData;
        }


        /// <summary>
        /// 获取专题详情风格数据
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns></returns>
        public ResEntity<List<ResSpecialStyleDetailsModel>> GetSpecialStyleDetailsModelList(ReqSpecialMainModel data)
        {
            ResEntity<List<ResSpecialStyleDetailsModel>> resData = new ResEntity<List<ResSpecialStyleDetailsModel>>().Create();
            // This method uses Verification rather than Verification2, and any non-success code
            // stops the call.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.SUCCESS)
            {
                resData.Error(client);
                return resData;
            }
            System.Diagnostics.Stopwatch timer = CommonHelper.TimerStart();
            try
            {

                // The style id is required; a missing id returns a failure before any data is
                // loaded.
                if (data.StyleMainId.IsEmpty())
                {
                    resData.Code = EnumCode.FAIL;
                    resData.Msg = "风格ID不能为空！";
                    resData.Data = null;
                    return resData;
                }
                List<ResSpecialStyleDetailsModel> resSpecialStyleDetailsModelList = new List<ResSpecialStyleDetailsModel>();

                ZJCommonInfo cj = new ZJCommonInfo(client);
                // Each predicate added here narrows the result; a record is kept only when all of
                // them pass, and an empty list keeps every record.
                List<Func<ResSpecialStyleDetailsModel, bool>> styleDetailExpression = new List<Func<ResSpecialStyleDetailsModel, bool>>();
                if (data.DataCategory.IsNotEmpty())
                {
                    // The lambdas capture data and compare the field values only when they run
                    // during the filter below.
                    styleDetailExpression.Add(t => t.DataCategory == data.DataCategory);
                }
                // After the check above this condition always holds, so the style id filter is
                // always applied.
                if (data.StyleMainId.IsNotEmpty())
                {
                    styleDetailExpression.Add(t => t.StyleMainId == data.StyleMainId);
                }
                // All style details are fetched with an empty filter string, and the filtering
                // then happens in memory.
                var styleDetailsModels = cj.GetResSpecialStyleDetails("", client).Where(t => styleDetailExpression.All(f => f(t))).ToList();
                resData.Data = styleDetailsModels.ToList();
                // RecordCount matches the number of records after filtering.
                resData.RecordCount = resData.Data.Count;
                // A successful call returns from inside the try block, so the timing lines below
                // run only after an exception.
                return resData;
            }
            catch (Exception ex)
            {

                resData.Error(new Exception(ex.Message + $";ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            resData.Costtime = CommonHelper.TimerEnd(timer);
            return resData;
        }
        #endregion
    }
}
