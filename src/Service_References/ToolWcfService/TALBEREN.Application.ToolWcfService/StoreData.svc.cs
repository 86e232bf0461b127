/*
 * Serves the storefront's home-page product lists and module configuration, and reads and writes a
 * user's favourite products. Every public method first runs VerificationHelp().Verification() and
 * stores the result in the shared client field. If that result is not a success, the method
 * returns its error before doing anything else. The later steps hand client to TjCommon and
 * ZJDataInfo. Product listings go through ZJDataInfo.ProductList with Platform = 1, while
 * favourites go through StoreCustomerCollectionBLL, and writes to favourites clear the per-user
 * "ToolWcfService_ZJDataInfo_Collect_" key in redisCache. Exceptions are turned into error
 * responses that carry the method name and the request JSON, and the three read methods record
 * their elapsed time in Costtime.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧商城接口
    /// </summary>
    public partial class StoreData : IStoreData
    {
        #region 获取数据
        /// <summary>
        /// 缓存实例
        /// </summary>

        /// <summary>
        /// 请求参数实体
        /// </summary>

        /// <summary>
        /// 首页产品分类配置
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResProductList>> GetProductTopsList(ReqProductTopsModel data)
        {
            // When verification fails, the method returns before the timer starts, so no Costtime
            // is recorded for that response.
            var resData = new ResEntity<List<ResProductList>>().Create();
            // client is a shared field written here and read by every later step, so verification
            // must come first.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resData.Error(client);
                return resData;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var currentClient = TjCommon.GetUser(client);
                // The caller's CustomerId is replaced with the one from the verified user, so any
                // value sent in the request is ignored.
                data.CustomerId = currentClient.CustomerId;
                // An empty ProductTopId is treated as success with null Data, and no product query
                // is made. This early return also skips the Costtime assignment at the end.
                if (data.ProductTopId.IsEmpty())
                {
                    resData.Code = EnumCode.成功;
                    resData.Data = null;
                    return resData;
                }
                // Only Platform and the caller's pagination go into the search itself. The whole
                // request model, including ProductTopId, is passed as the last argument of
                // ProductList.
                var req = new ReqProductList
                {
                    ProductSearch = new ProductSearch() { Platform = 1 },
                    Pagination = data.Pagination
                };

                var resApi = new ZJDataInfo(client).ProductList(req, client, null, data);
                resData.Data = resApi.Data;
                resData.RecordCount = resApi.RecordCount;
                resData.Msg = resApi.Msg;
                resData.Code = resApi.Code;
            }
            catch (Exception ex)
            {
                // The new exception holds only the original message with the request JSON
                // appended. The original stack trace is not attached as an inner exception.
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // This runs after both the success path and the catch path, so failed calls are timed
            // too.
            resData.Costtime = CommonHelper.TimerEnd(watch);
            return resData;
        }

        /// <summary>
        /// 首页模块配置
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResProductTopsModel>> GetProductTopsModelList(ReqProductTopsModel data)
        {
            var resData = new ResEntity<List<ResProductTopsModel>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resData.Error(client);
                return resData;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var currentClient = TjCommon.GetUser(client);
                data.CustomerId = currentClient.CustomerId;
                List<ResProductTopsModel> resPTData = new List<ResProductTopsModel>();
                ReqProductList req = new ReqProductList();
                req.ProductSearch = new ProductSearch() { Platform = 1 };
                req.Pagination = data.Pagination;
                
                // The filter is sent as JSON. EnCodes is joined with commas, so ["a","b"] becomes
                // "a,b", and a null or empty list becomes "". isEnabled = 1 limits the result to
                // enabled modules.
                var list = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreProductTopsBLL().GetWcfPageList(new { isEnabled = 1, categoryId = data.CategoryId, channelCode = data.ChannelCode, enCode = data.EnCode, enCodes = data.EnCodes != null && data.EnCodes.IsNotEmptyList() ? string.Join(",", data?.EnCodes) : "", productTopId = data.ProductTopId }.ToJson(), null);

                // Modules are sorted by ascending SortCode, and that order carries into the
                // response.
                var listTemp = list.OrderBy(t => t.SortCode).ToList();
                ResProductTopsModel temp = new ResProductTopsModel();
                foreach (var item in listTemp)
                {
                    // Each module is probed with its own query for the current customer, filtered
                    // to that module's single ProductTopId.
                    var productSearch = new ProductSearch() { Platform = 1, CustomerId = client.Data.CustomerId, ProductTopId = new List<string>() { item.ProductTopId } };
                    // The probe fetches page 1 with 20 rows sorted by SortCode descending. Only
                    // its RecordCount and Code are used, not the products.
                    TALBEREN.Application.ToolEntity.Common.Pagination pagination = new TALBEREN.Application.ToolEntity.Common.Pagination() { Page = 1, Rows = 20, Sidx = "SortCode", Sord = "desc" };
                    var req1 = new ReqProductList { ProductSearch = productSearch, Pagination = pagination };
                    ResEntity<List<ResProductList>> resApi = new ZJDataInfo(client).ProductList(req1, client, null, null);
                    // A module is kept only when its probe succeeds and finds at least one
                    // product. For example, three modules where the second has no products yield a
                    // list of two.
                    if (resApi.RecordCount > 0 && resApi.Code == EnumCode.成功)
                    {
                        // Mapper fills temp by reference. A fresh instance is created after each
                        // Add so the list entries do not share one object.
                        item.Mapper(ref temp);
                        resPTData.Add(temp);
                        temp = new ResProductTopsModel();
                    }
                }

                resData.Data = resPTData;
                // RecordCount is the number of modules kept, not a database total.
                resData.RecordCount = resPTData != null ? resPTData.Count() : 0;
                resData.Msg = "获取成功！";
                resData.Code = EnumCode.成功;
            }
            catch (Exception ex)
            {
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            resData.Costtime = CommonHelper.TimerEnd(watch);
            return resData;
        }

        /// <summary>
        /// 修改用户收藏
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EidtCustomerCollection(ReqUserCollection data)
        {
            var resData = new ResEntity();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resData.Error(client);
                return resData;
            }
            try
            {
                // A product id is required before any user lookup or database work.
                if (data.ProductId.IsEmpty())
                {
                    resData.Code = EnumCode.失败;
                    resData.Msg = "产品ID不能为空！";
                    return resData;
                }
                var currentClient = TjCommon.GetUser(client);
                // At least one identity is needed: an OpenId from the request or a user id from
                // the verified client.
                if (data.OpenId.IsEmpty() && currentClient.UserId.IsEmpty())
                {
                    resData.Code = EnumCode.失败;
                    resData.Msg = "用户ID不能为空！";
                    return resData;
                }
                // When present, OpenId takes precedence over the verified user's id.
                var userId = !data.OpenId.IsEmpty() ? data?.OpenId : currentClient?.UserId;
                var bll = new StoreCustomerCollectionBLL();
                // The lookup matches on collection id, user and product together.
                var customerCollection= bll.GetEntityByQuery(new {customerCollectionId = data.CustomerCollectionId, userId = userId, productId = data.ProductId }.ToJson());
                // An existing record is deleted only when DeleteMark is 1, and is left alone
                // otherwise. When there is no record, a new favourite is created whatever
                // DeleteMark holds.
                if (customerCollection != null)
                {
                    if (data.DeleteMark == 1)
                    {
                        bll.DeleteEntity(customerCollection.CustomerCollectionId);
                    }
                }
                else
                {
                    var collectionEntity = new CustomerCollectionEntity();
                    collectionEntity.UserId = userId;
                    collectionEntity.ProductId = data.ProductId;
                    // The category for the new favourite comes from the verified client, not from
                    // the request.
                    collectionEntity.CategoryId = TjCommon.GetCollectCategoryId(client);
                    bll.SaveEntity("", collectionEntity);
                }
                // The per-user favourites cache is cleared on every successful path, including
                // when nothing was changed.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_Collect_" + userId);
                resData.Code = EnumCode.成功;
                resData.Msg = "修改成功";
                return resData;
            }
            catch (Exception ex)
            {
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return resData;
        }

        /// <summary>
        /// 批量删除用户收藏
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity RemoveCustomerCollection(ReqUserCollection data)
        {
            var resData = new ResEntity();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resData.Error(client);
                return resData;
            }
            try
            {
                // The list of product ids must be non-null and non-empty.
                if (!data.ProductIds.IsNotEmptyList())
                {
                    resData.Code = EnumCode.失败;
                    resData.Msg = "产品ID集合不能为空！";
                    return resData;
                }
                var currentClient = TjCommon.GetUser(client);
                if (data.OpenId.IsEmpty() && currentClient.UserId.IsEmpty())
                {
                    resData.Code = EnumCode.失败;
                    resData.Msg = "用户ID不能为空！";
                    return resData;
                }
                // The user id is chosen the same way as in EidtCustomerCollection: OpenId first,
                // otherwise the verified user id.
                var userId = !data.OpenId.IsEmpty() ? data?.OpenId : currentClient?.UserId;
                var bll = new StoreCustomerCollectionBLL();
                // Product ids are joined with commas for the query, so ["p1","p2"] becomes
                // "p1,p2".
                var customerCollections = bll.GetWcfPageList(new { customerCollectionId = data.CustomerCollectionId, userId = userId, productIds = string.Join(",", data.ProductIds)}.ToJson(), null);
                if (customerCollections.IsNotEmptyList())
                {
                    if (data.DeleteMark == 1)
                    {
                        // All matching collection ids are removed in one batch call.
                        bll.DeleteBatch(null, customerCollections.Select(t => t.CustomerCollectionId).ToList());

                        // Unlike EidtCustomerCollection, the cache is cleared here only when
                        // records were actually deleted.
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_Collect_" + userId);
                    }
                }
                // Success is reported even when nothing matched or DeleteMark is not 1.
                resData.Code = EnumCode.成功;
                resData.Msg = "操作成功";
                return resData;
            }
            catch (Exception ex)
            {
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return resData;
        }

        /// <summary>
        /// 获取收藏商品
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResProductList>> GetCollectProductList(ReqUserCollection data)
        {
            var resData = new ResEntity<List<ResProductList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                resData.Error(client);
                return resData;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var currentClient = TjCommon.GetUser(client);
                // OpenId is preferred, with the verified user id as the fallback. There is no
                // check that either one is present, unlike the two edit methods.
                var collectorId = data.OpenId.IsEmpty() ? currentClient.UserId : data.OpenId;
                var req = new ReqProductList
                {
                    ProductSearch = new ProductSearch() { Platform = 1, CollectorId = collectorId },
                    Pagination = data.Pagination
                };

                // Passing null for both trailing arguments means no home-page model is forwarded,
                // unlike GetProductTopsList.
                var resApi = new ZJDataInfo(client).ProductList(req, client, null, null);
                resData.Data = resApi.Data;
                resData.RecordCount = resApi.RecordCount;
                resData.Msg = resApi.Msg;
                resData.Code = resApi.Code;
            }
            catch (Exception ex)
            {
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // This runs on both the success and the exception paths, so the response carries the
            // elapsed time whether or not the call failed.
            resData.Costtime = CommonHelper.TimerEnd(watch);
            return resData;
        }
        #endregion
    }
}
